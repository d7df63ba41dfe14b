// Stand-in for the game engine's MonoBehaviour (headless; see README).
namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
	}
}
