namespace ObleBex
{
	public class CAchievementManager
	{
	}
}
