// Stand-in for the game engine's TouchPhase (headless; see README).
namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Ended = 3,
	}
}
