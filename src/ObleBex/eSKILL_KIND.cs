namespace ObleBex
{
	/// <summary>
	/// Values of CSkillData.MemSkillKind, numbered as CSkillData.eSkillKind.
	/// </summary>
	public enum eSKILL_KIND
	{
		DAMAGE = 0,
		HEAL = 1,
		CLEAN_DEBUF = 2,
		BUF = 3,
	}
}
