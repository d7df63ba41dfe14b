// Stand-in for the game engine's KeyCode (headless; see README).
namespace UnityEngine
{
	public enum KeyCode
	{
		A,
		C,
		Escape,
		S,
		V,
		X,
	}
}
