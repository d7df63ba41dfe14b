// Stand-in for the game engine's Mathf (headless; see README).
namespace UnityEngine
{
	public static class Mathf
	{
	}
}
