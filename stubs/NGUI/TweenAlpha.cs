// Stand-in for the UI toolkit's TweenAlpha (headless; see README).
using UnityEngine;

public class TweenAlpha : UITweener
{}
