namespace ObleBex
{
	public class CPassiveSkill
	{
		public enum eSkillCompare
		{
			DMG_PERCENT,
			NORMAL,
		}
		public enum eTargetScope
		{
			ALL,
			SLOT_00,
			SLOT_01,
			SLOT_02,
			SLOT_03,
		}
		public enum eTargetTeam
		{
			ENEMY,
			MYTEAM,
			PLAYER,
		}
	}
}
