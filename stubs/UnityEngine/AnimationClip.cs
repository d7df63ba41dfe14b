// Stand-in for the game engine's AnimationClip (headless; see README).
namespace UnityEngine
{
	public class AnimationClip : Object
	{
	}
}
