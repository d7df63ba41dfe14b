// Stand-in for the game engine's AndroidJavaObject (headless; see README).
namespace UnityEngine
{
	public class AndroidJavaObject
	{
	}
}
