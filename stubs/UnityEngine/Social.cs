// Stand-in for the game engine's Social (headless; see README).
namespace UnityEngine
{
	public static class Social
	{
	}
}
