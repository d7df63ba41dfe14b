// Stand-in for the game engine's Coroutine (headless; see README).
namespace UnityEngine
{
	public class Coroutine : YieldInstruction
	{
	}
}
