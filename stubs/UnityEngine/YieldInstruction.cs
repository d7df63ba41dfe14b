// Stand-in for the game engine's YieldInstruction (headless; see README).
namespace UnityEngine
{
	public class YieldInstruction
	{
	}
}
