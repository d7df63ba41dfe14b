// Stand-in for the game engine's WaitForSeconds (headless; see README).
namespace UnityEngine
{
	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;

		// The coroutine resumes once Time.time has advanced by that many seconds.
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
}
