namespace ObleBex
{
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
