// Stand-in for the game engine's AnimationState (headless; see README).
namespace UnityEngine
{
	// Its time runs while it plays; a stopped state is rewound (normalized time 0), as is a blank clip.
	public class AnimationState
	{
		internal AnimationState(string name, AnimationClip clip)
		{
			this.name = name;
			this.clip = clip;
			speed = 1f;
		}

		public string name { get; set; }
		public AnimationClip clip { get; private set; }
		public bool enabled { get; set; }
		public float time { get; set; }
		public float speed { get; set; }
		public int layer { get; set; }
		public WrapMode wrapMode { get; set; }
		internal int eventsCalled { get; set; }
		public float length { get { return clip != null ? clip.length : 0f; } }

		public float normalizedTime
		{
			get { return length > 0f ? time / length : 0f; }
			set { time = value * length; }
		}
	}
}
