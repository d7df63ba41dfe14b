// Stand-in for the game engine's PlayerPrefs (headless; see README).
namespace UnityEngine
{
	public static class PlayerPrefs
	{
	}
}
