using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Small popup about another player picked in town or found in a list: level and nickname,
	/// an Info button that asks the server for the player's details (the friend lobby opens on
	/// the answer) and a close button.
	/// </summary>
	public class CGUIInfoPopup : INGUIWin
	{
		private UILabel MemLevel;
		private UILabel MemNickName;
		// The buttons; hidden while the friend lobby opened from here is shown.
		private GameObject MemSubWindow;

		private string MemNick = string.Empty;
		private int MemLevelValue;

		public CGUIInfoPopup()
		{
		}

		public override void Init()
		{
			Transform win = MemWin.transform;
			MemLevel = win.FindChild("Level").GetComponent<UILabel>();
			MemNickName = win.FindChild("NickName").GetComponent<UILabel>();
			MemSubWindow = win.FindChild("Buttons").gameObject;

			UIEventListener.Get(MemSubWindow.transform.FindChild("InfoBtn").gameObject).onClick = InfoDelegate;
			UIEventListener.Get(win.FindChild("CloseBtn").gameObject).onClick = CloseDelegate;

			base.Init();
		}

		public void SetUserInfo(int level_, string nickname_)
		{
			MemNick = null == nickname_ ? string.Empty : nickname_;
			// Kept for Open: the first call comes before the window is loaded.
			MemLevelValue = level_;
			if (null != MemLevel)
			{
				MemLevel.text = level_.ToString();
			}
			if (null != MemNickName)
			{
				MemNickName.text = MemNick;
			}
		}

		public void SubWindowActive(bool active_)
		{
			if (null != MemSubWindow)
			{
				MemSubWindow.SetActive(active_);
			}
		}

		public override void Open()
		{
			base.Open();
			SetUserInfo(MemLevelValue, MemNick);
			SubWindowActive(true);
			global::CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, Close);
		}

		public override void Close()
		{
			global::CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);
			base.Close();
			// A town pick is allowed again once the popup is gone.
			CRankBattleManager.GetInstance.MemTouchState = false;
		}

		private void InfoDelegate(GameObject obj_, object data_)
		{
			if (string.Empty == MemNick)
			{
				return;
			}
			SubWindowActive(false);
			global::CNGUIMngr.GetInstance.FrontBoxCreate();
			CMyFriendDataBase.GetInstance.FrindDataRequest(MemNick, 1);
		}

		private void CloseDelegate(GameObject obj_, object data_)
		{
			Close();
		}
	}
}
