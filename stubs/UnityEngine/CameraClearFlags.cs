// Stand-in for the game engine's CameraClearFlags (headless; see README).
namespace UnityEngine
{
	public enum CameraClearFlags
	{
		Skybox = 1,
		Depth = 3,
	}
}
