namespace ObleBex
{
	/// <summary>
	/// Player-wide constants.
	/// </summary>
	public class CPlayerData
	{
		/// <summary>
		/// Tutorial milestones compared against MyPlayerData.MemTutorial as numbers.
		/// </summary>
		public enum eTutorial
		{
			TutorialAlldone = (int)eTutorialState.END,
		}
	}
}
