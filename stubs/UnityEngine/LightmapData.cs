// Stand-in for the game engine's LightmapData (headless; see README).
namespace UnityEngine
{
	public class LightmapData
	{
		public Texture2D lightmapFar { get; set; }
	}
}
