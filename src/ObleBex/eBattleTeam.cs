namespace ObleBex
{
	/// <summary>
	/// Numbered as CPassiveSkill.eTargetTeam (MYTEAM, ENEMY, PLAYER): the battle compares the two
	/// by their int values, and the frames treat team 0 as the player's.
	/// </summary>
	public enum eBattleTeam
	{
		MY,
		ENEMY,
		PLAYER,
	}
}
