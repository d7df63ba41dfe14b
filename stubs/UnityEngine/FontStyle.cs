// Stand-in for the game engine's FontStyle (headless; see README).
namespace UnityEngine
{
	public enum FontStyle
	{
		Normal = 0,
		Bold = 1,
	}
}
