// Stand-in for the game engine's CapsuleCollider (headless; see README).
namespace UnityEngine
{
	public class CapsuleCollider : Collider
	{
	}
}
