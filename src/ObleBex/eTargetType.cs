namespace ObleBex
{
	/// <summary>
	/// Attack reach of a mercenary, numbered as CSkillData.eTargetType: SHORT 0, LONG 1.
	/// </summary>
	public enum eTargetType
	{
		LONG = 1,
	}
}
