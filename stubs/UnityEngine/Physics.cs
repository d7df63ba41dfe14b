// Stand-in for the game engine's Physics (headless; see README).
namespace UnityEngine
{
	public static class Physics
	{
	}
}
