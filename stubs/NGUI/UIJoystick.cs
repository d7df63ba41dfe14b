// Stand-in for the UI toolkit's UIJoystick (headless; see README).
using UnityEngine;

public class UIJoystick : MonoBehaviour
{}
