// Stand-in for the UI toolkit's UIListItem (headless; see README).
using UnityEngine;

public class UIListItem : MonoBehaviour
{}
