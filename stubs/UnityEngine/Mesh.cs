// Stand-in for the game engine's Mesh (headless; see README). No geometry.
namespace UnityEngine
{
	public class Mesh : Object
	{
		public Mesh() { }
		internal Mesh(string name) { this.name = name; }
	}
}
