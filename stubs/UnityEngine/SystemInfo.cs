// Stand-in for the game engine's SystemInfo (headless; see README).
namespace UnityEngine
{
	public static class SystemInfo
	{
	}
}
