// Stand-in for the UI toolkit's UIScrollView3 (headless; see README).
using UnityEngine;

public class UIScrollView3 : MonoBehaviour
{}
