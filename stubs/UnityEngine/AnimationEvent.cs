// Stand-in for the game engine's AnimationEvent (headless; see README).
namespace UnityEngine
{
	// A call that a clip makes on its object's behaviours when its time passes.
	public class AnimationEvent
	{
		public float time { get; set; }
		public string functionName { get; set; }
		public string stringParameter { get; set; }
	}
}
