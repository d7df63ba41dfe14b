// Stand-in for the game engine's WWW (headless; see README).
namespace UnityEngine
{
	public class WWW
	{
	}
}
