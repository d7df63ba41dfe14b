// Stand-in for the game engine's QualitySettings (headless; rendering quality has no effect here).
namespace UnityEngine
{
	public static class QualitySettings
	{
		public static void SetQualityLevel(int index)
		{
		}
	}
}
