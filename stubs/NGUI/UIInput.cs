// Stand-in for the UI toolkit's UIInput (headless; see README).
using UnityEngine;

public class UIInput : MonoBehaviour
{}
