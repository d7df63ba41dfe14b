// Stand-in for the project's UIImagesIcon (neither the toolkit's nor in the sources; written from its callers, see
// README): a sprite that shows one of several images by number; a click on it switches between 0 and 1.
using UnityEngine;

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
