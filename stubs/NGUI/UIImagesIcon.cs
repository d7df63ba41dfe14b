// Stand-in for UIImagesIcon, a widget of neither the toolkit nor the sources, written from its callers (see README).
using UnityEngine;

// A sprite that shows one of several images by number; a click on it switches between 0 and 1.
public class UIImagesIcon : MonoBehaviour
{
	// The number the next click switches from.
	public int MemIndex;

	// The number of the image shown.
	public int MemSellectNum;

	UISprite mTarget;

	public int sellectIconNum
	{
		get { return MemSellectNum; }
		set { MemSellectNum = value; }
	}

	// The sprite the images are shown on.
	public UISprite target
	{
		get
		{
			if (null == mTarget)
			{
				mTarget = NGUITools.FindOn<UISprite>(gameObject);
				if (null == mTarget)
					mTarget = gameObject.AddComponent<UISprite>();
			}
			return mTarget;
		}
	}

	void OnClick()
	{
		MemIndex = 0 == MemIndex ? 1 : 0;
		sellectIconNum = MemIndex;
	}
}
