// Stand-in for the game engine's AnimationState (headless; see README).
namespace UnityEngine
{
	public class AnimationState
	{
	}
}
