// Stand-in for the game engine's RaycastHit (headless; see README).
namespace UnityEngine
{
	public struct RaycastHit
	{
	}
}
