// Stand-in for the game engine's AudioClip (headless; see README).
namespace UnityEngine
{
	// No samples; a missing sound comes back as a blank clip of length 0.
	public class AudioClip : Object
	{
		internal AudioClip(string name) { this.name = name; }
	}
}
