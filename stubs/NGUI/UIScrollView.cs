// Stand-in for the UI toolkit's UIScrollView (headless; see README). Its contents are not clipped or moved:
// the scroll position is drawing only.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public bool disableDragIfFits;

	UIPanel mPanel;

	public UIPanel panel
	{
		get
		{
			if (null == mPanel)
			{
				mPanel = NGUITools.FindOn<UIPanel>(gameObject);
				if (null == mPanel)
					mPanel = gameObject.AddComponent<UIPanel>();
			}
			return mPanel;
		}
	}

	public void ResetPosition()
	{
	}

	public void UpdatePosition()
	{
	}

	public void UpdateScrollbars()
	{
	}

	public void UpdateScrollbars(bool recalculateBounds_)
	{
	}

	public void SetDragAmount(float x_, float y_, bool updateScrollbars = true)
	{
	}
}
