// Stand-in for the game engine's Ray (headless; see README).
namespace UnityEngine
{
	public struct Ray
	{
	}
}
