// Stand-in for the game engine's Rigidbody (headless; see README).
namespace UnityEngine
{
	// No physics: it keeps its settings.
	public class Rigidbody : Component
	{
		public bool freezeRotation { get; set; }
	}
}
