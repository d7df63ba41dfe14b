// Stand-in for the game engine's AudioSource (headless; see README).
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
	}
}
