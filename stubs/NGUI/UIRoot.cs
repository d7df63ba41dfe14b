// Stand-in for the UI toolkit's UIRoot (headless; see README).
using UnityEngine;

public class UIRoot : MonoBehaviour
{}
