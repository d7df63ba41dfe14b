// Stand-in for the game engine's Resources (headless; see README).
namespace UnityEngine
{
	public static class Resources
	{
	}
}
