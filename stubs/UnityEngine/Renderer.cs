// Stand-in for the game engine's Renderer (headless; see README).
namespace UnityEngine
{
	public class Renderer : Component
	{
	}
}
