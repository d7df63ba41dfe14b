// Stand-in for the game engine's Behaviour (headless; see README).
namespace UnityEngine
{
	public class Behaviour : Component
	{
	}
}
