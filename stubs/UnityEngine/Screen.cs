// Stand-in for the game engine's Screen (headless; see README).
namespace UnityEngine
{
	public static class Screen
	{
	}
}
