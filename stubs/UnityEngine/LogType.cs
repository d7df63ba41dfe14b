// Stand-in for the game engine's LogType (headless; see README).
namespace UnityEngine
{
	public enum LogType
	{
		Error = 0,
		Warning = 2,
		Log = 3,
		Exception = 4,
	}
}
