/*
 * Drives the message popup inside the inventory popups window. Init must run before the other
 * methods, because it binds the detail label and the OK button. SetData shows a message, registers
 * Close with the window manager under the object's name and turns on the popup backdrop. Close
 * undoes all three.
 */
using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Notice popup of the inventory popups (Item_alarm_PopUp): one message and an OK button that
	/// closes it.
	/// </summary>
	public class CGUIInventoryAlarmPopup
	{
		private GameObject MemObj;
		private UILabel MemText;
		private UIButton MemOkBtn;

		public CGUIInventoryAlarmPopup()
		{
		}

		public void Init(Transform obj_)
		{
			MemObj = obj_.gameObject;
			MemText = obj_.FindChild("Detail").GetComponent<UILabel>();
			MemOkBtn = obj_.FindChild("OkBtn").GetComponent<UIButton>();
			// The OK label takes its text from the game text table.
			MemOkBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1533);
			UIEventListener.Get(MemOkBtn.gameObject).onClick = OkDelegate;
		}

		// Hidden whenever the inventory popups open.
		public void FirstInit()
		{
			MemObj.SetActive(false);
		}

		public void SetData(string text_)
		{
			CNGUIMngr.GetInstance.ADDCloseDelegate(MemObj.name, this.Close);
			MemText.text = text_;
			MemObj.SetActive(true);
			CGUIInventoryMngr.GetInstance.SetActivePopupBackImg(true);
		}

		public void Close()
		{
			CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemObj.name);
			MemObj.SetActive(false);
			CGUIInventoryMngr.GetInstance.SetActivePopupBackImg(false);
		}

		private void OkDelegate(GameObject obj_, object data_)
		{
			Close();
		}
	}
}
