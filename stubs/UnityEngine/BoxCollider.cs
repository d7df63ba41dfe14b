// Stand-in for the game engine's BoxCollider (headless; see README).
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
	}
}
