// Stand-in for the UI toolkit's UITweener (headless; see README).
using UnityEngine;

public class UITweener : MonoBehaviour
{}
