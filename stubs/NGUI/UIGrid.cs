// Stand-in for the UI toolkit's UIGrid (headless; see README).
using UnityEngine;

public class UIGrid : MonoBehaviour
{}
