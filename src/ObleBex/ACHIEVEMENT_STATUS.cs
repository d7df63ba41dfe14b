namespace ObleBex
{
	/// <summary>
	/// _stAchievement.status: 0 new, 1 seen, 2 completed.
	/// </summary>
	public enum ACHIEVEMENT_STATUS
	{
		COMPLETED = 2,
	}
}
