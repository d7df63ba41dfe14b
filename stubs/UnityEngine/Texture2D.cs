// Stand-in for the game engine's Texture2D (headless; see README).
namespace UnityEngine
{
	public class Texture2D : Texture
	{
	}
}
