// Stand-in for the game engine's Time (headless; see README).
namespace UnityEngine
{
	public static class Time
	{
	}
}
