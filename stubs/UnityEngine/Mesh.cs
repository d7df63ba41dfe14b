// Stand-in for the game engine's Mesh (headless; see README).
namespace UnityEngine
{
	// No geometry.
	public class Mesh : Object
	{
		public Mesh() { }
		internal Mesh(string name) { this.name = name; }
	}
}
