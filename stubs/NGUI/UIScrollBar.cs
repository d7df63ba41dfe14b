// Stand-in for the UI toolkit's UIScrollBar (headless; see README): a slider whose value is the scroll position.
using UnityEngine;

public class UIScrollBar : UISlider
{
}
