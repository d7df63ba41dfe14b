// Stand-in for the game engine's GUIText (headless; see README).
namespace UnityEngine
{
	public class GUIText : Behaviour
	{
	}
}
