// Stand-in for the game engine's Shader (headless; see README).
namespace UnityEngine
{
	// Only its name.
	public class Shader : Object
	{
	}
}
