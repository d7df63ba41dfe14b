// Stand-in for the UI toolkit's UIAnchor (headless; see README).
using UnityEngine;

public class UIAnchor : MonoBehaviour
{}
