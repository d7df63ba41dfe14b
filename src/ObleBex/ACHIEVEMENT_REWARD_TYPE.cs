namespace ObleBex
{
	/// <summary>
	/// The reward type of an achievement reward reply. MONEY, HONOR and CASH follow
	/// eACHIEVEMENT_REWARD_TYPE's numbers.
	/// </summary>
	public enum ACHIEVEMENT_REWARD_TYPE
	{
		MONEY = 1,
		HONOR = 2,
		CASH = 3,
		TITLE = 4,
	}
}
