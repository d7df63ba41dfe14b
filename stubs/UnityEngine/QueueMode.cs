// Stand-in for the game engine's QueueMode (headless; see README).
namespace UnityEngine
{
	public enum QueueMode
	{
		PlayNow,
	}
}
