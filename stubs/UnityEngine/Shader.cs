// Stand-in for the game engine's Shader (headless; see README).
namespace UnityEngine
{
	// Only its name.
	public class Shader : Object
	{
		Shader(string name) { this.name = name; }

		public static Shader Find(string name) { return new Shader(name); }
	}
}
