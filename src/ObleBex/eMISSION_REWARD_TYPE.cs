/*
 * Mission reward kinds 1 to 5 lie between NONE, 0, and MAX, 6.
 */
namespace ObleBex
{
	public enum eMISSION_REWARD_TYPE
	{
		NONE,
		ACCESS,
		LEVEL,
		DUNGEON,
		AccrueCash,
		UsedCash,
		MAX,
	}
}
