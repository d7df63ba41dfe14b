namespace ObleBex
{
	/// <summary>
	/// The category byte of bonus and scoreboard notices.
	/// </summary>
	public enum CATEGORIZE
	{
		CATEGORIZE_ITEMTYPE = 1,
		CATEGORIZE_CARDTYPE = 2,
		CATEGORIZE_MONEYTYPE = 3,
		CATEGORIZE_CASHTYPE = 4,
		CATEGORIZE_HONORPOINTTYPE = 5,
		CATEGORIZE_HELLTICKET = 6,
	}
}
