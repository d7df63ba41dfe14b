// Stand-in for the UI toolkit's UIImagesIcon (headless; see README).
using UnityEngine;

public class UIImagesIcon : MonoBehaviour
{}
