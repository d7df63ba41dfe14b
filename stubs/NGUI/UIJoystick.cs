// Stand-in for the project's UIJoystick (neither the toolkit's nor in the sources; written from its callers, see
// README): reports whether it is being held.
using UnityEngine;

public class UIJoystick : MonoBehaviour
{
	public bool TouchState { get; private set; }

	void OnPress(bool isPressed_)
	{
		TouchState = isPressed_;
	}
}
