// Stand-in for the UI toolkit's TweenColor (headless; see README): tweens the colour of the widget it sits on.
using UnityEngine;

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	Color mColor = Color.white;

	public Color value
	{
		get
		{
			UIWidget widget = NGUITools.FindOn<UIWidget>(gameObject);
			return null != widget ? widget.color : mColor;
		}
		set
		{
			mColor = value;

			UIWidget widget = NGUITools.FindOn<UIWidget>(gameObject);
			if (null != widget)
				widget.color = value;
		}
	}

	protected override void OnUpdate(float factor_, bool isFinished_)
	{
		value = new Color(NGUITools.Lerp(from.r, to.r, factor_), NGUITools.Lerp(from.g, to.g, factor_),
			NGUITools.Lerp(from.b, to.b, factor_), NGUITools.Lerp(from.a, to.a, factor_));
	}
}
