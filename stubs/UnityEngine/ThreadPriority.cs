// Stand-in for the game engine's ThreadPriority (headless; see README).
namespace UnityEngine
{
	public enum ThreadPriority
	{
		High = 4,
	}
}
