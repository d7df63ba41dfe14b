namespace ObleBex
{
	/// <summary>
	/// Tutorial thresholds the main top-right window compares the tutorial state with.
	/// </summary>
	public class CTutorialMng
	{
		public static class TUTORIAL_CHECK
		{
			public const eTutorialState TUTORIAL_10 = eTutorialState.END;
		}
	}
}
