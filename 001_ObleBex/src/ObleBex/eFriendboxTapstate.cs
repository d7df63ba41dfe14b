namespace ObleBex
{
	public enum eFriendboxTapstate
	{
		Asklist,
		Findlist,
		Mylist,
		Recommend,
	}
}
