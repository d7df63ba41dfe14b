// Stand-in for the game engine's SkinnedMeshRenderer (headless; see README).
namespace UnityEngine
{
	public class SkinnedMeshRenderer : Renderer
	{
	}
}
