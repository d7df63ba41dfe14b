// Stand-in for the UI toolkit's TweenScale (headless; see README): tweens the local scale.
using UnityEngine;

public class TweenScale : UITweener
{
	public Vector3 from = new Vector3(1f, 1f, 1f);
	public Vector3 to = new Vector3(1f, 1f, 1f);

	public Vector3 value
	{
		get { return transform.localScale; }
		set { transform.localScale = value; }
	}

	protected override void OnUpdate(float factor_, bool isFinished_)
	{
		value = new Vector3(NGUITools.Lerp(from.x, to.x, factor_), NGUITools.Lerp(from.y, to.y, factor_),
			NGUITools.Lerp(from.z, to.z, factor_));
	}
}
