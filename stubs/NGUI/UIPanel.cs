// Stand-in for the UI toolkit's UIPanel (headless; see README).
using UnityEngine;

public class UIPanel : MonoBehaviour
{}
