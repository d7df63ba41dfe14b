// Stand-in for the UI toolkit's TweenPosition (headless; see README).
using UnityEngine;

public class TweenPosition : UITweener
{}
