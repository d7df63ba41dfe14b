// Stand-in for the game engine's RenderSettings (headless; see README).
namespace UnityEngine
{
	public static class RenderSettings
	{
	}
}
