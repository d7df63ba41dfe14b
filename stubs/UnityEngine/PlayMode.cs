// Stand-in for the game engine's PlayMode (headless; see README).
namespace UnityEngine
{
	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4,
	}
}
