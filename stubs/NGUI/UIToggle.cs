// Stand-in for the UI toolkit's UIToggle (headless; see README): a check box that a click turns over.
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	// The state it takes when it starts; until then value reads and writes this.
	public bool startsActive;

	bool mIsActive;
	bool mStarted;

	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted)
				startsActive = value;
			else
				mIsActive = value;
		}
	}

	void Start()
	{
		if (mStarted)
			return;

		mStarted = true;
		mIsActive = startsActive;
	}

	void OnClick()
	{
		if (enabled)
			value = !value;
	}
}
