// Stand-in for the game engine's Texture2D (headless; see README). Pixels are not kept; a missing
// texture comes back as a blank one.
namespace UnityEngine
{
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
