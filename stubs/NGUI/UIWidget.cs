// Stand-in for the UI toolkit's UIWidget (headless; see README).
using UnityEngine;

public class UIWidget : MonoBehaviour
{}
