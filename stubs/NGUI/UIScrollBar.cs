// Stand-in for the UI toolkit's UIScrollBar (headless; see README).
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{}
