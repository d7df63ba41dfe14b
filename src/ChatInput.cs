using UnityEngine;

/// <summary>
/// Very simple example script showing how the chat input can be used.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Chat Input")]
[RequireComponent(typeof(UIInput))]
public class ChatInput : MonoBehaviour
{
       public UIScrollBar scrollBar;

        public GameObject chatP;
       public GameObject mGrid;

	UIInput mInput;

	void Start()
	{
		// Find returns null without an active Chat_Grid, so the next line would throw.
		mGrid = GameObject.Find("Chat_Grid");

              mGrid.transform.localPosition = new Vector3(mGrid.transform.localPosition.x, 25, mGrid.transform.localPosition.z);

              mInput = GetComponent<UIInput>();
              mInput.label.maxLineCount = 1;              
       }

	/// <summary>
	/// Call when the user hits the Return key.
	/// </summary>

	public void OnSubmit()
	{
              // One is the end of the scroll bar's 0..1 range.
              scrollBar.value = 1;
              
              mInput.value = string.Empty;
       }
}
