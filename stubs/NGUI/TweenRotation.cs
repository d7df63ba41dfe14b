// Stand-in for the UI toolkit's TweenRotation (headless; see README): tweens the local rotation through Euler angles.
using UnityEngine;

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Quaternion value
	{
		get { return transform.localRotation; }
		set { transform.localRotation = value; }
	}

	protected override void OnUpdate(float factor_, bool isFinished_)
	{
		value = Quaternion.Euler(NGUITools.Lerp(from.x, to.x, factor_), NGUITools.Lerp(from.y, to.y, factor_),
			NGUITools.Lerp(from.z, to.z, factor_));
	}
}
