// Stand-in for the game engine's Color (headless; see README).
namespace UnityEngine
{
	public struct Color
	{
	}
}
