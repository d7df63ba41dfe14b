namespace ObleBex
{
	public enum CHAR_JOB
	{
		ASSASSIN,
		SHUMAN,
		WARRIOR,
	}
}
