// Stand-in for the game engine's Animator (headless; see README).
namespace UnityEngine
{
	// No state machine.
	public class Animator : Behaviour
	{
		public void Play(string stateName) { }
	}
}
