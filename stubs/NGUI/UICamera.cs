// Stand-in for the UI toolkit's UICamera (headless; see README).
using UnityEngine;

public class UICamera : MonoBehaviour
{}
