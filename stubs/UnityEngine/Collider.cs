// Stand-in for the game engine's Collider (headless; see README).
namespace UnityEngine
{
	// No physics: it keeps its settings.
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}
}
