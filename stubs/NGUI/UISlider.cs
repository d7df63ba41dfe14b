// Stand-in for the UI toolkit's UISlider (headless; see README).
using UnityEngine;

public class UISlider : MonoBehaviour
{}
