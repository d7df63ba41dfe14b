// Stand-in for the game engine's QualitySettings (headless; see README).
namespace UnityEngine
{
	public static class QualitySettings
	{
		private static int MemLevel;

		public static void SetQualityLevel(int index)
		{
			MemLevel = index;
		}

		public static int GetQualityLevel()
		{
			return MemLevel;
		}
	}
}
