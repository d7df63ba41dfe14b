// Stand-in for the game engine's Random (headless; see README).
namespace UnityEngine
{
	public static class Random
	{
	}
}
