namespace ObleBex
{
	/// <summary>
	/// Tabs of the friend box: friends, search, received requests, referral.
	/// </summary>
	public enum eFriendboxTapstate
	{
		Mylist = 0,
		Findlist,
		Asklist,
		Recommend,
	}
}
