// Stand-in for the game engine's RequireComponent attribute (headless; see README).
namespace UnityEngine
{
	public class RequireComponent : System.Attribute
	{
		public RequireComponent(System.Type requiredComponent) { }
	}
}
