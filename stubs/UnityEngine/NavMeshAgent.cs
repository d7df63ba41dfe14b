// Stand-in for the game engine's NavMeshAgent (headless; see README).
namespace UnityEngine
{
	public class NavMeshAgent : Behaviour
	{
	}
}
