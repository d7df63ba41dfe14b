namespace ObleBex
{
	/// <summary>
	/// Quest status as CQuestDataManager takes it, mapped from the server's QUESTSTATUS. 0 is a
	/// quest that is held but has no progress yet.
	/// </summary>
	public enum eQuestStatus
	{
		QUESTON = 1,
		COMPLETED = 2,
		READY = 3,
		REPORT = 4,
	}
}
