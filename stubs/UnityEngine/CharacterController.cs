// Stand-in for the game engine's CharacterController (headless; see README).
namespace UnityEngine
{
	public class CharacterController : Collider
	{
	}
}
