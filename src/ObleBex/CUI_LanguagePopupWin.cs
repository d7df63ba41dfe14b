using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Language choice: one button per language of the text table (children named after the
	/// language codes of COtherGameTextXml.MemLanguageList); a click switches the game texts and
	/// saves the choice on the server (X2G_AC_LANGUAGE_CHANGE_REQ).
	/// </summary>
	public class CUI_LanguagePopupWin : INGUIWin
	{
		private Transform MemList;

		public CUI_LanguagePopupWin()
		{
		}

		public override void Init()
		{
			MemList = MemWin.transform.FindChild("List");
			foreach (string code in COtherGameTextXml.GetInstance.MemLanguageList.Keys)
			{
				GameObject btn = MemList.FindChild(code).gameObject;
				btn.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.MemLanguageList[code];
				UIEventListener.Get(btn).parameter = code;
				UIEventListener.Get(btn).onClick = LanguageDelegate;
			}
			UIEventListener.Get(MemWin.transform.FindChild("CloseBtn").gameObject).onClick = CloseDelegate;
			base.Init();
		}

		// The buttons keep their texts when the language changes.
		public override bool SetChangeLanguage()
		{
			return true;
		}

		public override void Open()
		{
			base.Open();
			CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, Close);
		}

		public override void Close()
		{
			CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);
			base.Close();
		}

		private void LanguageDelegate(GameObject obj_, object data_)
		{
			string code = data_ as string;
			Close();
			if (string.IsNullOrEmpty(code) || code == COtherGameTextXml.GetInstance.MemCurrentLanguage)
			{
				return;
			}
			COtherGameTextXml.GetInstance.SetCurrentLanguage(code);
			AsyncSocketSampleApp.FrmClient.GetInstance.LanguageChange(code);
		}

		private void CloseDelegate(GameObject obj_, object data_)
		{
			Close();
		}
	}
}
