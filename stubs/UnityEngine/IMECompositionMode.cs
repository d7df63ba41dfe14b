// Stand-in for the game engine's IMECompositionMode (headless; see README).
namespace UnityEngine
{
	public enum IMECompositionMode
	{
		Auto = 0,
		On = 1,
		Off = 2,
	}
}
