// Stand-in for the UI toolkit's UIWidget (headless; see README).
using UnityEngine;

/// <summary>
/// Values are only stored here; the toolkit also marks the widget changed.
/// </summary>
public class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		TopLeft = 0,
		Center = 4,
	}

	protected Color mColor = Color.white;
	protected int mWidth = 100;
	protected int mHeight = 100;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public int depth { get; set; }

	public int width
	{
		get { return mWidth; }
		set { mWidth = value < 2 ? 2 : value; }
	}

	public int height
	{
		get { return mHeight; }
		set { mHeight = value < 2 ? 2 : value; }
	}

	public Pivot pivot { get; set; } = Pivot.Center;

	public virtual Vector4 border { get; set; }
}
