// Stand-in for the game engine's Quaternion (headless; see README).
namespace UnityEngine
{
	public struct Quaternion
	{
	}
}
