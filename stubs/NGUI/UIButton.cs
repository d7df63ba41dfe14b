// Stand-in for the UI toolkit's UIButton (headless; see README): keeps its colours, sprites and click delegates.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	// The button whose onClick delegates are running.
	public static UIButton current;

	public GameObject tweenTarget;

	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = Color.grey;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	public string hoverSprite;
	public string pressedSprite;

	// Disabling a button turns off its collider, so no touch reaches the object (see UICamera.IsTouchable).
	internal bool MemColliderEnabled = true;

	bool mInitDone;
	Color mDefaultColor;
	string mNormalSprite;

	GameObject Target
	{
		get { return null != tweenTarget ? tweenTarget : gameObject; }
	}

	void Init()
	{
		if (mInitDone)
			return;

		mInitDone = true;
		UIWidget widget = NGUITools.FindOn<UIWidget>(Target);
		mDefaultColor = null != widget ? widget.color : Color.white;
	}

	void UpdateColor()
	{
		UIWidget widget = NGUITools.FindOn<UIWidget>(Target);

		if (null != widget)
			widget.color = isEnabled ? mDefaultColor : disabledColor;
	}

	public Color defaultColor
	{
		get
		{
			Init();
			return mDefaultColor;
		}
		set
		{
			Init();
			mDefaultColor = value;
			UpdateColor();
		}
	}

	public bool isEnabled
	{
		get { return enabled && MemColliderEnabled; }
		set
		{
			if (isEnabled == value)
				return;

			Init();
			MemColliderEnabled = value;
			UpdateColor();
		}
	}

	// The sprite shown while the button is idle; setting it shows it on the target's sprite.
	public string normalSprite
	{
		get
		{
			if (null == mNormalSprite)
			{
				UISprite sprite = NGUITools.FindOn<UISprite>(Target);
				mNormalSprite = null != sprite ? sprite.spriteName : string.Empty;
			}
			return mNormalSprite;
		}
		set
		{
			mNormalSprite = value;
			UISprite sprite = NGUITools.FindOn<UISprite>(Target);

			if (null != sprite)
				sprite.spriteName = value;
		}
	}

	void OnClick()
	{
		if (null == current && isEnabled)
		{
			current = this;
			EventDelegate.Execute(onClick);
			current = null;
		}
	}
}
