namespace ObleBex
{
	public enum eRewardType
	{
		CHARACTER,
	}
}
