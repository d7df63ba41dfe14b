// Stand-in for the game engine's ParticleSystem (headless; see README).
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
	}
}
