// Stand-in for the game engine's KeyCode (headless; see README).
namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27,
		A = 97,
		C = 99,
		S = 115,
		V = 118,
		X = 120,
	}
}
