// Stand-in for the game engine's Application (headless; see README).
namespace UnityEngine
{
	public static class Application
	{
	}
}
