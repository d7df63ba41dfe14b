namespace ObleBex
{
	public enum eMISSION_REWARD_TYPE
	{
		ACCESS,
		AccrueCash,
		DUNGEON,
		LEVEL,
		MAX,
		NONE,
		UsedCash,
	}
}
