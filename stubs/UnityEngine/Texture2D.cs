// Stand-in for the game engine's Texture2D (headless; see README).
namespace UnityEngine
{
	// Pixels are not kept; a missing texture comes back as a blank one.
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		internal Texture2D(string name) { this.name = name; }
	}
}
