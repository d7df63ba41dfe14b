// Stand-in for the UI toolkit's UIButtonScale (headless; see README).
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{}
