// Stand-in for the UI toolkit's UISprite (headless; see README).
using UnityEngine;

public class UISprite : UIBasicSprite
{}
