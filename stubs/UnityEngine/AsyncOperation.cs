// Stand-in for the game engine's AsyncOperation (headless; see README).
namespace UnityEngine
{
	// The stand-in's operations finish at once.
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get { return true; } }
	}
}
