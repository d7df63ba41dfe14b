// Stand-in for the game engine's Animator (headless; see README).
namespace UnityEngine
{
	public class Animator : Behaviour
	{
	}
}
