namespace ObleBex
{
	public enum eUIBattleTurnState
	{
		Dead,
		None,
		TurnEnding,
		TurnStart,
	}
}
