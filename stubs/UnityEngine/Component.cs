// Stand-in for the game engine's Component (headless; see README).
namespace UnityEngine
{
	public class Component : Object
	{
	}
}
