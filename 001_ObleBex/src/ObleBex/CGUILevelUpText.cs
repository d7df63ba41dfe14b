namespace ObleBex
{
	public class CGUILevelUpText
	{
		public enum eTextDataType
		{
			DUNGEOUN_CLEAR_EASY,
			DUNGEOUN_CLEAR_HARD,
			DUNGEOUN_CLEAR_NORMAL,
			LEVEL_UP,
			NONE,
			SOLDIER_30_LEVEP_UP,
		}
	}
}
