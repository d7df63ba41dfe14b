// Stand-in for the game engine's MeshRenderer (headless; see README).
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
