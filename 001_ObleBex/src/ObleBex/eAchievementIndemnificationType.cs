namespace ObleBex
{
	public enum eAchievementIndemnificationType
	{
	}
}
