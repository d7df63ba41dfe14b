// Stand-in for the UI toolkit's UIEventListener (headless; see README).
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
}
