// Stand-in for the game engine's WaitForSeconds (headless; see README).
namespace UnityEngine
{
	public class WaitForSeconds : YieldInstruction
	{
	}
}
