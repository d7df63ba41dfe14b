namespace ObleBex
{
	public class CAchievement
	{
	}
}
