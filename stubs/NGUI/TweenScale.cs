// Stand-in for the UI toolkit's TweenScale (headless; see README).
using UnityEngine;

public class TweenScale : UITweener
{}
