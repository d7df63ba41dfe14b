// Stand-in for the game engine's Rect (headless; see README).
namespace UnityEngine
{
	public struct Rect
	{
	}
}
