// Stand-in for the game engine's TextMesh (headless; see README).
namespace UnityEngine
{
	// Keeps its text.
	public class TextMesh : Component
	{
		public string text { get; set; } = string.Empty;
		public Color color { get; set; } = Color.white;
	}
}
