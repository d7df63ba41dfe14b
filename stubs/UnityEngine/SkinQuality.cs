// Stand-in for the game engine's SkinQuality (headless; see README).
namespace UnityEngine
{
	public enum SkinQuality
	{
	}
}
