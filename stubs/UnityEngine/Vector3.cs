// Stand-in for the game engine's Vector3 (headless; see README).
namespace UnityEngine
{
	public struct Vector3
	{
	}
}
