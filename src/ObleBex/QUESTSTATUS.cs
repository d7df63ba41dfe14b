namespace ObleBex
{
	/// <summary>
	/// The server's quest status (_stQuestUpdate.status_); 0 is no quest.
	/// </summary>
	public enum QUESTSTATUS
	{
		IN_PROGRESS = 1,
		COMPLETED = 2,
		READY_FOR_REPORT = 3,
		REPORTED = 4,
	}
}
