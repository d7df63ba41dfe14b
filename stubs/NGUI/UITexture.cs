// Stand-in for the UI toolkit's UITexture (headless; see README).
using UnityEngine;

public class UITexture : UIBasicSprite
{}
