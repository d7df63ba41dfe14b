// Stand-in for the game engine's WrapMode (headless; see README).
namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Loop = 2,
	}
}
