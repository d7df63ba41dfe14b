// Stand-in for the UI toolkit's TweenRotation (headless; see README).
using UnityEngine;

public class TweenRotation : UITweener
{}
