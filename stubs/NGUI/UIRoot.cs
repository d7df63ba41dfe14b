// Stand-in for the UI toolkit's UIRoot (headless; see README): a fixed-height root.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;

	public int activeHeight
	{
		get { return manualHeight; }
	}
}
