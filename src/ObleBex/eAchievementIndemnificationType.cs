namespace ObleBex
{
	/// <summary>
	/// Achievement reward kind (CAchievement.MemIndemnificationType), read from the achievement
	/// table as a byte code; the reward reply names it as ACHIEVEMENT_REWARD_TYPE.
	/// </summary>
	public enum eAchievementIndemnificationType
	{
	}
}
