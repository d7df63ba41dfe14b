// Stand-in for the UI toolkit's UITexture (headless; see README): keeps its texture, material and icon number.
using UnityEngine;

public class UITexture : UIBasicSprite
{
	public Texture mainTexture { get; set; }

	public Material material { get; set; }

	public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);

	// The icon picked from the shared icon sheet by number.
	public int sellectTextureNum { get; set; }
}
