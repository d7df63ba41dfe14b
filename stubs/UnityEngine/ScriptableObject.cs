// Stand-in for the game engine's ScriptableObject (headless; see README).
namespace UnityEngine
{
	public class ScriptableObject : Object
	{
	}
}
