// Stand-in for the UI toolkit's EventDelegate (headless; see README): a callback kept in a list and run from it.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;

	public EventDelegate(Callback call_)
	{
		mCallback = call_;
	}

	public bool Execute()
	{
		if (null == mCallback)
			return false;

		mCallback();
		return true;
	}

	public override bool Equals(object obj_)
	{
		if (null == obj_)
			return null == mCallback;

		Callback callback = obj_ as Callback;
		if (null != callback)
			return callback.Equals(mCallback);

		EventDelegate del = obj_ as EventDelegate;
		if (null != del)
			return null == mCallback ? null == del.mCallback : mCallback.Equals(del.mCallback);

		return false;
	}

	public override int GetHashCode()
	{
		return null == mCallback ? 0 : mCallback.GetHashCode();
	}

	// Runs the delegates the list holds when called. One that an earlier one removes is skipped; one that is
	// added meanwhile waits for the next call.
	public static void Execute(List<EventDelegate> list_)
	{
		if (null == list_)
			return;

		foreach (EventDelegate del in list_.ToArray())
		{
			if (null == del || !list_.Contains(del))
				continue;

			del.Execute();
		}
	}

	public static void Set(List<EventDelegate> list_, Callback callback_)
	{
		if (null == list_)
			return;

		list_.Clear();
		list_.Add(new EventDelegate(callback_));
	}

	// A callback already in the list is not added twice.
	public static EventDelegate Add(List<EventDelegate> list_, Callback callback_)
	{
		if (null == list_)
			return null;

		foreach (EventDelegate del in list_)
		{
			if (null != del && del.Equals(callback_))
				return del;
		}

		EventDelegate added = new EventDelegate(callback_);
		list_.Add(added);
		return added;
	}

	public static bool Remove(List<EventDelegate> list_, Callback callback_)
	{
		if (null == list_)
			return false;

		for (int i = 0; i < list_.Count; ++i)
		{
			if (null != list_[i] && list_[i].Equals(callback_))
			{
				list_.RemoveAt(i);
				return true;
			}
		}

		return false;
	}

	public static bool Remove(List<EventDelegate> list_, EventDelegate del_)
	{
		if (null == list_)
			return false;

		for (int i = 0; i < list_.Count; ++i)
		{
			if (null != list_[i] && list_[i].Equals(del_))
			{
				list_.RemoveAt(i);
				return true;
			}
		}

		return false;
	}
}
