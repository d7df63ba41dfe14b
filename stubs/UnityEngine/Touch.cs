// Stand-in for the game engine's Touch (headless; see README).
namespace UnityEngine
{
	// The host fills it for Input.SetTouches.
	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}
}
