// Stand-in for the UI toolkit's UIBasicSprite (headless; see README).
using UnityEngine;

public class UIBasicSprite : UIWidget
{}
