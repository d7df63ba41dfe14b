// Stand-in for the UI toolkit's UICamera (headless; see README): the host's and the tests' way to touch the UI.
using UnityEngine;

// Nothing is raycast: the host and the tests name the object, and Click, Type and Submit send it what a touch
// on it would.
public class UICamera : MonoBehaviour
{
	// Kept for the callers; the touches below are not filtered by layer.
	public LayerMask eventReceiverMask = -1;

	// What the toolkit does with every event: the object's behaviours get the message.
	public static void Notify(GameObject go_, string funcName_, object obj_)
	{
		if (null != go_ && go_.activeInHierarchy)
			go_.SendMessage(funcName_, obj_, SendMessageOptions.DontRequireReceiver);
	}

	// A touch lands only on an active object whose button is enabled and whose collider, if it has one, is on.
	public static bool IsTouchable(GameObject go_)
	{
		if (null == go_ || !go_.activeInHierarchy)
			return false;

		foreach (UIButton button in go_.GetComponents<UIButton>())
		{
			if (!button.MemColliderEnabled)
				return false;
		}

		Collider[] colliders = go_.GetComponents<Collider>();
		if (null != colliders && 0 < colliders.Length)
		{
			foreach (Collider col in colliders)
			{
				if (col.enabled)
					return true;
			}
			return false;
		}

		return true;
	}

	// A tap: OnClick reaches every behaviour of the object (UIEventListener.onClick, UIButton.onClick,
	// UIToggle, UIImagesIcon, the project's own OnClick). False when the tap cannot land.
	public static bool Click(GameObject go_)
	{
		if (!IsTouchable(go_))
			return false;

		Notify(go_, "OnClick", null);
		return true;
	}

	// Typing into the object's UIInput (made blank, as a missing prefab's input, when the code has not asked
	// for it yet): the text replaces its value, character by character as the input's validation allows, and
	// onChange runs. False when the object cannot be touched.
	public static bool Type(GameObject go_, string text_)
	{
		UIInput input = null != go_ ? go_.GetComponent<UIInput>() : null;

		if (null == input || !IsTouchable(go_))
			return false;

		input.TypeText(text_);
		return true;
	}

	// The Return key on the object's UIInput: onSubmit runs.
	public static bool Submit(GameObject go_)
	{
		UIInput input = NGUITools.FindOn<UIInput>(go_);

		if (null == input || !IsTouchable(go_))
			return false;

		input.Submit();
		return true;
	}
}
