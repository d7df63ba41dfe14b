// Stand-in for the game engine's Transform (headless; see README).
namespace UnityEngine
{
	public class Transform : Component
	{
	}
}
