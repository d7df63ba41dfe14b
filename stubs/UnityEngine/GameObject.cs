// Stand-in for the game engine's GameObject (headless; see README).
namespace UnityEngine
{
	public class GameObject : Object
	{
	}
}
