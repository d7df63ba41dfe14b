// Stand-in for the game engine's Material (headless; see README).
namespace UnityEngine
{
	public class Material : Object
	{
	}
}
