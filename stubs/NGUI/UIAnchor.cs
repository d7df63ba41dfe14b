// Stand-in for the UI toolkit's UIAnchor (headless; see README): nothing is placed.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public enum Side
	{
		BottomLeft = 0,
		TopLeft = 2,
		Top = 3,
		TopRight = 4,
		BottomRight = 6,
		Bottom = 7,
		Center = 8,
	}
}
