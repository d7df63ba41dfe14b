namespace ObleBex
{
	/// <summary>
	/// Achievement kind (CAchievement.MemType), read from the achievement table as a byte code.
	/// </summary>
	public enum eAchievementType
	{
	}
}
