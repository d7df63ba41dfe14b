// Stand-in for the game engine's Space (headless; see README).
namespace UnityEngine
{
	public enum Space
	{
		Self = 1,
	}
}
