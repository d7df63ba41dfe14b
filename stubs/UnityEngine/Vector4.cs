// Stand-in for the game engine's Vector4 (headless; see README).
namespace UnityEngine
{
	public struct Vector4
	{
	}
}
