namespace ObleBex
{
	/// <summary>
	/// Numbered as CPassiveSkill.eTargetTeam (ENEMY, MYTEAM, PLAYER): the battle compares the two
	/// by their int values.
	/// </summary>
	public enum eBattleTeam
	{
		ENEMY,
		MY,
		PLAYER,
	}
}
