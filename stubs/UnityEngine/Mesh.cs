// Stand-in for the game engine's Mesh (headless; see README).
namespace UnityEngine
{
	public class Mesh : Object
	{
	}
}
