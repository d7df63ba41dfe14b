// Stand-in for the game engine's SleepTimeout (headless; see README).
namespace UnityEngine
{
	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}
}
