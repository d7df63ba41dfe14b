// Stand-in for the game engine's Input (headless; see README).
namespace UnityEngine
{
	public static class Input
	{
	}
}
