// Stand-in for UIJoystick, a widget of neither the toolkit nor the sources, written from its callers (see README).
using UnityEngine;

// Reports whether it is being held.
public class UIJoystick : MonoBehaviour
{
	public bool TouchState { get; private set; }
}
