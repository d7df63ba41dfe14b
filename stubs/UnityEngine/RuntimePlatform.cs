// Stand-in for the game engine's RuntimePlatform (headless; see README).
namespace UnityEngine
{
	public enum RuntimePlatform
	{
		Android,
		IPhonePlayer,
		WindowsEditor,
		WindowsPlayer,
	}
}
