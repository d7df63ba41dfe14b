// Stand-in for the game engine's Collider (headless; see README).
namespace UnityEngine
{
	public class Collider : Component
	{
	}
}
