// Stand-in for the game engine's LightmapsMode (headless; see README).
namespace UnityEngine
{
	public enum LightmapsMode
	{
		NonDirectional = 0,
	}
}
