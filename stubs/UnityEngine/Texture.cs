// Stand-in for the game engine's Texture (headless; see README).
namespace UnityEngine
{
	public class Texture : Object
	{
	}
}
