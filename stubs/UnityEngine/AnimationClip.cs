// Stand-in for the game engine's AnimationClip (headless; see README).
namespace UnityEngine
{
	// No curves; a blank clip lasts 0 s.
	public class AnimationClip : Object
	{
		public AnimationClip() { }
		internal AnimationClip(string name) { this.name = name; }

		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
	}
}
