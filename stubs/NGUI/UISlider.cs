// Stand-in for the UI toolkit's UISlider (headless; see README): keeps its value in 0..1.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set { mValue = NGUITools.Clamp01(value); }
	}
}
