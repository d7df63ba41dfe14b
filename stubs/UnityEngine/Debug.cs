// Stand-in for the game engine's Debug (headless; see README).
namespace UnityEngine
{
	public static class Debug
	{
	}
}
