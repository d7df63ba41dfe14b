namespace ObleBex
{
	public enum eZoneType
	{
		FIELD,
		NORMAL_DUNGEON,
		RANK_BATTLE,
		SPECIAL_DUNGEON,
		TOWN,
		TUTORIAL_DUNGEON,
		Town,
		WORLD_BOSS,
	}
}
