// Stand-in for the game engine's CollisionFlags (headless; see README).
namespace UnityEngine
{
	public enum CollisionFlags
	{
		None = 0,
	}
}
