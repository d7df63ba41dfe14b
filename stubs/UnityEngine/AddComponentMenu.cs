// Stand-in for the game engine's AddComponentMenu attribute (headless; see README).
namespace UnityEngine
{
	public class AddComponentMenu : System.Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
