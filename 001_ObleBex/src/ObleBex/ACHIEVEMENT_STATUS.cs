namespace ObleBex
{
	public enum ACHIEVEMENT_STATUS
	{
		COMPLETED,
	}
}
