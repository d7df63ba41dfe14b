// Stand-in for the game engine's TextAsset (headless; see README).
namespace UnityEngine
{
	public class TextAsset : Object
	{
	}
}
