namespace ObleBex
{
	public enum eTutorial
	{
		GOTO_OPTION,
	}
}
