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

	// eTUTORIAL lives here: the compiler takes file names without case, so an eTUTORIAL.cs beside
	// this file would be dropped.
	/// <summary>
	/// Tutorial progress under the names the battle window compares with; the values are
	/// eTutorialState's.
	/// </summary>
	public static class eTUTORIAL
	{
		public const eTutorialState NONE = eTutorialState.PROLOGUE_START;
		public const eTutorialState END_VER_1_0 = eTutorialState.END;
	}
}
