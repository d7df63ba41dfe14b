// Stand-in for the game engine's ParticleSystem (headless; see README).
namespace UnityEngine
{
	// No particles: it keeps its settings.
	public class ParticleSystem : Component
	{
		public float startSize { get; set; } = 1f;
		public float startSpeed { get; set; } = 5f;

		public void Play() { }
	}
}
