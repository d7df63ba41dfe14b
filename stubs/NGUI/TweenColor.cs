// Stand-in for the UI toolkit's TweenColor (headless; see README).
using UnityEngine;

public class TweenColor : UITweener
{}
