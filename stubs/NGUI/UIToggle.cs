// Stand-in for the UI toolkit's UIToggle (headless; see README).
using UnityEngine;

public class UIToggle : MonoBehaviour
{}
