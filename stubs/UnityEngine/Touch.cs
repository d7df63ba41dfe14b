// Stand-in for the game engine's Touch (headless; see README).
namespace UnityEngine
{
	public struct Touch
	{
	}
}
