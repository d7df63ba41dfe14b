// Stand-in for the game engine's LightmapSettings (headless; see README).
namespace UnityEngine
{
	public static class LightmapSettings
	{
	}
}
