namespace ObleBex
{
	public enum STAGE_TYPE
	{
		EASY,
		HARD,
		HELL,
		NORMAL,
	}
}
