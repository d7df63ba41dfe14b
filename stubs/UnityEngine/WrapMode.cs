// Stand-in for the game engine's WrapMode (headless; see README).
namespace UnityEngine
{
	public enum WrapMode
	{
		Loop,
		Once,
	}
}
