// Stand-in for the UI toolkit's UIScrollView (headless; see README): contents are neither clipped nor moved.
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

	// Where the view is scrolled to is drawing only: these change nothing here.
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

	// A caller names the last argument, so it keeps the toolkit's name.
	public void SetDragAmount(float x_, float y_, bool updateScrollbars = true)
	{
	}
}
