// Stand-in for the UI toolkit's UISprite (headless; see README): keeps the sprite name, draws nothing.
using UnityEngine;

public class UISprite : UIBasicSprite
{
	string mSpriteName = string.Empty;

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value ?? string.Empty; }
	}
}
