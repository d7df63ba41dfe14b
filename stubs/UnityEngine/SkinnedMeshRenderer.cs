// Stand-in for the game engine's SkinnedMeshRenderer (headless; see README).
namespace UnityEngine
{
	// Keeps its mesh, bones and settings.
	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; }
		public Transform[] bones { get; set; } = new Transform[0];
		public Transform rootBone { get; set; }
		public SkinQuality quality { get; set; }
	}
}
