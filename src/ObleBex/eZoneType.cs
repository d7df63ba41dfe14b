namespace ObleBex
{
	/// <summary>
	/// MapZone.Type and MapListInfo.Type. Dungeons are 3 and 4, which several screens test for.
	/// </summary>
	public enum eZoneType
	{
		TOWN = 1,
		Town = TOWN,
		FIELD = 2,
		NORMAL_DUNGEON = 3,
		SPECIAL_DUNGEON = 4,
		TUTORIAL_DUNGEON = 5,
		WORLD_BOSS = 6,
		RANK_BATTLE = 7,
	}
}
