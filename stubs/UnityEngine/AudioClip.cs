// Stand-in for the game engine's AudioClip (headless; see README).
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}
}
