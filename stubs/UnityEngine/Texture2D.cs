// Stand-in for the game engine's Texture2D (headless; see README).
namespace UnityEngine
{
	// Pixels are not kept; a missing texture comes back as a blank one.
	public class Texture2D : Texture
	{
		internal Texture2D(string name) { this.name = name; }
	}
}
