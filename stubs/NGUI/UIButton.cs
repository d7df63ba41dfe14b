// Stand-in for the UI toolkit's UIButton (headless; see README).
using UnityEngine;

public class UIButton : MonoBehaviour
{}
