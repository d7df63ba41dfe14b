// Stand-in for the game engine's LightmapSettings (headless; see README).
namespace UnityEngine
{
	// Keeps what is set.
	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
		public static LightmapsMode lightmapsMode { get; set; }
	}
}
