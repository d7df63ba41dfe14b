// Stand-in for the game engine's IMECompositionMode (headless; see README).
namespace UnityEngine
{
	public enum IMECompositionMode
	{
		On = 1,
	}
}
