// Stand-in for the UI toolkit's UITweener (headless; see README): plays once on Time.deltaTime, then runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float delay = 0f;
	public float duration = 1f;

	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool mStarted;
	bool mFinishing;
	float mDelayLeft;
	float mFactor;
	float mDirection = 1f;

	public float tweenFactor
	{
		get { return mFactor; }
		set { mFactor = NGUITools.Clamp01(value); }
	}

	// A tween waits until a script plays or enables it, as one left disabled in its prefab would.
	protected UITweener()
	{
		enabled = false;
	}

	protected void Update()
	{
		float delta = Time.deltaTime;

		if (!mStarted)
		{
			mStarted = true;
			mDelayLeft = delay;
		}

		if (mDelayLeft > 0f)
		{
			mDelayLeft -= delta;
			if (mDelayLeft > 0f)
				return;

			delta = -mDelayLeft;
			mDelayLeft = 0f;
		}

		mFactor += mDirection * (duration > 0f ? delta / duration : 1f);

		if (duration > 0f && mFactor >= 0f && mFactor <= 1f)
		{
			Sample(mFactor, false);
			return;
		}

		mFactor = NGUITools.Clamp01(mFactor);
		Sample(mFactor, true);
		enabled = false;

		// A delegate that plays this tween again does not run the list a second time inside this call.
		if (!mFinishing)
		{
			mFinishing = true;
			EventDelegate.Execute(onFinished);
			mFinishing = false;
		}
	}

	public void SetOnFinished(EventDelegate.Callback del_)
	{
		EventDelegate.Set(onFinished, del_);
	}

	public void RemoveOnFinished(EventDelegate del_)
	{
		EventDelegate.Remove(onFinished, del_);
	}

	void Sample(float factor_, bool isFinished_)
	{
		OnUpdate(NGUITools.Clamp01(factor_), isFinished_);
	}

	public void PlayForward()
	{
		Play(1f);
	}

	public void PlayReverse()
	{
		Play(-1f);
	}

	void Play(float direction_)
	{
		mDirection = direction_;
		enabled = true;
		Update();
	}

	// Back to the start of the direction it last played in: 0 forward, 1 in reverse.
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mDirection < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	protected abstract void OnUpdate(float factor_, bool isFinished_);
}
