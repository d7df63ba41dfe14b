// Stand-in for the game engine's SystemLanguage (headless; see README).
namespace UnityEngine
{
	public enum SystemLanguage
	{
		Chinese,
		French,
		German,
		Japanese,
		Korean,
		Portuguese,
		Russian,
		Spanish,
		Thai,
	}
}
