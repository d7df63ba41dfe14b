// Stand-in for the game engine's TextMesh (headless; see README).
namespace UnityEngine
{
	public class TextMesh : Component
	{
	}
}
