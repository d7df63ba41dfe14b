// Stand-in for the game engine's Color32 (headless; see README).
namespace UnityEngine
{
	public struct Color32
	{
	}
}
