// Stand-in for the UI toolkit's UIEventListener (headless; see README): keeps the delegates that UICamera's events run.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	// This toolkit's click delegate also gets the listener's parameter.
	public delegate void VoidDelegate(GameObject go, object obj);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	public object parameter;

	public VoidDelegate onClick;
	public BoolDelegate onPress;
	public VectorDelegate onDrag;

	void OnClick()
	{
		if (null != onClick)
			onClick(gameObject, parameter);
	}

	public static UIEventListener Get(GameObject go_)
	{
		UIEventListener listener = NGUITools.FindOn<UIEventListener>(go_);

		if (null == listener)
			listener = go_.AddComponent<UIEventListener>();

		return listener;
	}
}
