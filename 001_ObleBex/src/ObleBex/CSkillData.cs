namespace ObleBex
{
	public class CSkillData
	{
		public enum eSkillCompare
		{
		}
		public enum eTargetScope
		{
			ALL,
			ONE,
			ONLY,
		}
		public enum eTargetTeam
		{
			ENEMY,
		}
		public enum eTargetType
		{
			LONG,
			SHORT,
		}
	}
}
