// Stand-in for the game engine's LayerMask (headless; see README).
namespace UnityEngine
{
	public struct LayerMask
	{
	}
}
