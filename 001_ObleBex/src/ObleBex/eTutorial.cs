namespace ObleBex
{
	/// <summary>
	/// Tutorial progress under the names the dungeon pause menu compares with; the values are
	/// eTutorialState's.
	/// </summary>
	public static class eTutorial
	{
		// The pause menu's exit and option buttons work once the tutorial has ended.
		public const eTutorialState GOTO_OPTION = eTutorialState.END;
	}
}
