// Stand-in for the game engine's GUIText (headless; see README).
namespace UnityEngine
{
	// Keeps its text.
	public class GUIText : Behaviour
	{
		public string text { get; set; } = string.Empty;
		public Color color { get; set; } = Color.white;
	}
}
