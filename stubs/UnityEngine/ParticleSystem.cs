// Stand-in for the game engine's ParticleSystem (headless; see README).
namespace UnityEngine
{
	// No particles: it keeps its settings and whether it plays.
	public class ParticleSystem : Component
	{
		public float startSize { get; set; } = 1f;
		public float startSpeed { get; set; } = 5f;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
}
