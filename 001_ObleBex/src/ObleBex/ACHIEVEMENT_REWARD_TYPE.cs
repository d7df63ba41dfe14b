namespace ObleBex
{
	public enum ACHIEVEMENT_REWARD_TYPE
	{
		CASH,
		HONOR,
		MONEY,
		TITLE,
	}
}
