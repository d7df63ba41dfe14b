// Stand-in for the UI toolkit's TweenPosition (headless; see README): tweens the local position.
using UnityEngine;

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 value
	{
		get { return transform.localPosition; }
		set { transform.localPosition = value; }
	}

	protected override void OnUpdate(float factor_, bool isFinished_)
	{
		value = new Vector3(NGUITools.Lerp(from.x, to.x, factor_), NGUITools.Lerp(from.y, to.y, factor_),
			NGUITools.Lerp(from.z, to.z, factor_));
	}
}
