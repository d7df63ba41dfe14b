// Stand-in for the UI toolkit's UIPanel (headless; see README).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	float mAlpha = 1f;

	public int depth { get; set; }

	public float alpha
	{
		get { return mAlpha; }
		set { mAlpha = NGUITools.Clamp01(value); }
	}

	// The height of the clipped area.
	public float height { get; set; } = 100f;

	// Asks for the panel's draw calls to be rebuilt; nothing is drawn here.
	public void SetDirty()
	{
	}
}
