// Stand-in for the game engine's QueueMode (headless; see README).
namespace UnityEngine
{
	public enum QueueMode
	{
		CompleteOthers = 0,
		PlayNow = 2,
	}
}
