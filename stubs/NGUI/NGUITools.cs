// Stand-in for the UI toolkit's NGUITools helpers (headless; see README): only what the other stand-ins share.
using UnityEngine;

internal static class NGUITools
{
	// The component already on the object, or null; unlike GetComponent it never adds one.
	internal static T FindOn<T>(GameObject go_) where T : Component
	{
		if (null == go_)
			return null;

		T[] all = go_.GetComponents<T>();
		return (null != all && 0 < all.Length) ? all[0] : null;
	}

	internal static float Clamp01(float value_)
	{
		return value_ < 0f ? 0f : (value_ > 1f ? 1f : value_);
	}

	internal static float Lerp(float from_, float to_, float factor_)
	{
		return from_ + (to_ - from_) * factor_;
	}
}
