namespace ObleBex
{
	public enum eBattleTeam
	{
		ENEMY,
		MY,
		PLAYER,
	}
}
