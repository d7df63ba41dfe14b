// Stand-in for the game engine's Screen (headless; see README).
namespace UnityEngine
{
	// The host may set the size.
	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static int sleepTimeout { get; set; }
	}
}
