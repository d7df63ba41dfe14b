/// <summary>
/// 게임 사용약관
/// </summary>
using UnityEngine;

namespace ObleBex
{
    public class CGUIGameAgreementWin : INGUIWin
    {
		#region ::Member
		private GameObject MemBlackBtn;
		private UIToggle MemOneCheckTap;
		private UIToggle MemTwoCheckTap;
		#endregion

        public override void Init()
        {
            // Only direct children of MemWin are scanned, matched by exact name, and any other
            // child is ignored; each check tab is looked up at the relative path BG/Tap under its
            // panel.
            for(int i = 0 ; i < MemWin.transform.childCount; i++)
            {
                Transform child = MemWin.transform.GetChild(i);

                switch(child.name)
                {
				case "OK_Btn":
					UIEventListener.Get(child.gameObject).onClick = ClickOkBtn;
					break;
				case "BlackBtn":
					MemBlackBtn = child.gameObject;
					break;
				case "OneWin" :
					MemOneCheckTap = child.FindChild("BG/Tap").GetComponent<UIToggle>();
					UIEventListener.Get(MemOneCheckTap.gameObject).onClick = ClickTabBtn;
					break;
				case "TwoWin":
					MemTwoCheckTap = child.FindChild("BG/Tap").GetComponent<UIToggle>();
					UIEventListener.Get(MemTwoCheckTap.gameObject).onClick = ClickTabBtn;
					break;
                }
            }
        }
		#region ::Win Function
		public override void Open()
		{
			base.Open();
		}
		public void AutoClose(GameObject obj_,object data_)
		{
			Close();
		}

		public override void Update()
		{
			
		}

		public override void Close()
		{
			base.Close();
		}
		#endregion
		private void ClickTabBtn(GameObject go, object data_)
		{
			// Both tabs share this handler: MemBlackBtn is hidden only when both toggles are on,
			// so with one or neither checked it stays active.
			MemBlackBtn.SetActive(!(MemOneCheckTap.value && MemTwoCheckTap.value));
		}

		private void ClickOkBtn(GameObject go, object data_)
		{
			// The login window is fetched by name for each call; its scroll opens and its channel
			// choice is set up before this window closes.
			CNGUIMngr.GetInstance.GetClassAtOpen<CNGUILogin>("GUI_LoginWin").OpenScroll();
			CNGUIMngr.GetInstance.GetClassAtOpen<CNGUILogin>("GUI_LoginWin").ChanelChoiceScrollSetting();

			CNGUIMngr.GetInstance.CloseGUI("GUI_GameAgreementWin");
			// Save writes the flag to disk right away.
			PlayerPrefs.SetInt("IsAgreement", 1);
			PlayerPrefs.Save();
		}
    }
}
