// Stand-in for the game engine's AnimationCullingType (headless; see README).
namespace UnityEngine
{
	public enum AnimationCullingType
	{
		AlwaysAnimate = 0,
		BasedOnRenderers = 1,
	}
}
