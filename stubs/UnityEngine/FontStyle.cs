// Stand-in for the game engine's FontStyle (headless; see README).
namespace UnityEngine
{
	public enum FontStyle
	{
		Bold = 1,
	}
}
