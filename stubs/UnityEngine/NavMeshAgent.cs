// Stand-in for the game engine's NavMeshAgent (headless; see README).
namespace UnityEngine
{
	// No navigation mesh: it keeps its settings.
	public class NavMeshAgent : Behaviour
	{
		public float speed { get; set; } = 3.5f;
		public float acceleration { get; set; } = 8f;
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public float baseOffset { get; set; }
	}
}
