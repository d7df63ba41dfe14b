// Stand-in for the UI toolkit's UIScrollView2 (headless; see README).
using UnityEngine;

public class UIScrollView2 : MonoBehaviour
{}
