// Stand-in for the game engine's AssetBundle (headless; see README).
namespace UnityEngine
{
	public class AssetBundle : Object
	{
	}
}
