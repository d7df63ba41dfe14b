namespace ObleBex
{
	public enum eQuestStatus
	{
		COMPLETED,
		QUESTON,
		READY,
		REPORT,
	}
}
