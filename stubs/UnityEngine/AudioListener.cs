// Stand-in for the game engine's AudioListener (headless; see README).
namespace UnityEngine
{
	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
	}
}
