// Stand-in for the game engine's Animator (headless; see README).
namespace UnityEngine
{
	// No state machine: it notes the state it was told to play.
	public class Animator : Behaviour
	{
		internal string m_State;

		public void Play(string stateName) { m_State = stateName; }
	}
}
