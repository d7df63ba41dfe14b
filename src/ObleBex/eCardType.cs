/*
 * Card kinds: SKILL is 0 and the default value, and SUMMON is 1.
 */
namespace ObleBex
{
	public enum eCardType
	{
		SKILL,
		SUMMON,
	}
}
