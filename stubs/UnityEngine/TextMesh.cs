// Stand-in for the game engine's TextMesh (headless; see README). Keeps its text.
namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text { get; set; } = string.Empty;
		public Color color { get; set; } = Color.white;
	}
}
