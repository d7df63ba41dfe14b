// Stand-in for the game engine's Animation (headless; see README).
namespace UnityEngine
{
	public class Animation : Behaviour
	{
	}
}
