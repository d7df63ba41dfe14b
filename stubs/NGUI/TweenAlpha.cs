// Stand-in for the UI toolkit's TweenAlpha (headless; see README): tweens the alpha of the widget or panel it sits on.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	float mAlpha = 1f;

	public float value
	{
		get
		{
			UIWidget widget = NGUITools.FindOn<UIWidget>(gameObject);
			if (null != widget)
				return widget.alpha;

			UIPanel panel = NGUITools.FindOn<UIPanel>(gameObject);
			if (null != panel)
				return panel.alpha;

			return mAlpha;
		}
		set
		{
			mAlpha = value;

			UIWidget widget = NGUITools.FindOn<UIWidget>(gameObject);
			if (null != widget)
			{
				widget.alpha = value;
				return;
			}

			UIPanel panel = NGUITools.FindOn<UIPanel>(gameObject);
			if (null != panel)
				panel.alpha = value;
		}
	}

	protected override void OnUpdate(float factor_, bool isFinished_)
	{
		value = NGUITools.Lerp(from, to, factor_);
	}
}
