// Stand-in for the game engine's Camera (headless; see README).
namespace UnityEngine
{
	public class Camera : Behaviour
	{
	}
}
