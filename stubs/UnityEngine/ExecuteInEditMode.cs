// Stand-in for the game engine's ExecuteInEditMode (headless; see README).
namespace UnityEngine
{
	public class ExecuteInEditMode : System.Attribute
	{
	}
}
