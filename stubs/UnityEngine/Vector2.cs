// Stand-in for the game engine's Vector2 (headless; see README).
namespace UnityEngine
{
	public struct Vector2
	{
	}
}
