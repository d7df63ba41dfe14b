// Stand-in for the UI toolkit's UIBasicSprite (headless; see README).
using UnityEngine;

/// <summary>
/// Values are only stored here; the toolkit also marks the sprite changed.
/// </summary>
public class UIBasicSprite : UIWidget
{
	public enum Type
	{
		Simple = 0,
		Filled = 3,
	}

	public enum FillDirection
	{
		Horizontal = 0,
		Radial360 = 4,
	}

	float mFillAmount = 1f;

	public Type type { get; set; } = Type.Simple;

	public FillDirection fillDirection { get; set; } = FillDirection.Radial360;

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = NGUITools.Clamp01(value); }
	}
}
