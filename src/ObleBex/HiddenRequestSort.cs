using System.Collections.Generic;

namespace ObleBex
{
	/// <summary>
	/// Orders hidden requests for the request window: open ones (accept_ 0) first, then by the
	/// time they end, the earliest first.
	/// </summary>
	public class HiddenRequestSort : IComparer<_stClientFriendHiddenRequest>
	{
		public int Compare(_stClientFriendHiddenRequest a_, _stClientFriendHiddenRequest b_)
		{
			if (a_.accept_ != b_.accept_)
			{
				return a_.accept_.CompareTo(b_.accept_);
			}
			return a_.time_.CompareTo(b_.time_);
		}
	}
}
