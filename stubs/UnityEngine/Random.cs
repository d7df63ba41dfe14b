// Stand-in for the game engine's Random (headless; see README).
namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_Random = new System.Random(0);

		// Both ends included.
		public static float Range(float min, float max) { return min + (float)s_Random.NextDouble() * (max - min); }

		// The upper end excluded.
		public static int Range(int min, int max) { return max <= min ? min : s_Random.Next(min, max); }
	}
}
