/*
 * Ways into a dungeon, numbered 0 to 3; Normal, 0, is the default value.
 */
namespace ObleBex
{
	public enum eDungeonEnterState
	{
		Normal,
		Ghost,
		WorldBoss,
		RankBattle,
	}
}
