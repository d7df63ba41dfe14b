// Stand-in for the game engine's SphereCollider (headless; see README).
namespace UnityEngine
{
	public class SphereCollider : Collider
	{
	}
}
