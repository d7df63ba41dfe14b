// Stand-in for the UI toolkit's UILabel (headless; see README).
using UnityEngine;

public class UILabel : UIWidget
{}
