namespace ObleBex
{
	public enum eAchievementType
	{
	}
}
