/*
 * Names four battle UI turn states; None is zero, the enum's default.
 */
namespace ObleBex
{
	public enum eUIBattleTurnState
	{
		None,
		TurnStart,
		TurnEnding,
		Dead,
	}
}
