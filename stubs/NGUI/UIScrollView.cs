// Stand-in for the UI toolkit's UIScrollView (headless; see README).
using UnityEngine;

public class UIScrollView : MonoBehaviour
{}
