namespace ObleBex
{
	public enum eDungeonEnterState
	{
		Ghost,
		Normal,
		RankBattle,
		WorldBoss,
	}
}
