// Stand-in for the game engine's Object (headless; see README).
namespace UnityEngine
{
	public class Object
	{
	}
}
