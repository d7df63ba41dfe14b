using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// Help popup: one page per inventory state ("Inven_" + eInventoryState) and per dungeon-entry
	/// state ("Dungeon_" + eDungeonEnterState); Open shows the page of the current state, the
	/// inventory's when it is not Default.
	/// </summary>
	public class CUI_HelpPopupWin : INGUIWin
	{
		private Transform MemPages;

		public CUI_HelpPopupWin()
		{
		}

		public override void Init()
		{
			MemPages = MemWin.transform.FindChild("Pages");
			UIEventListener.Get(MemWin.transform.FindChild("CloseBtn").gameObject).onClick = CGUIHelpMngr.GetInstance.HelpDelegate;
			base.Init();
		}

		public override void Open()
		{
			base.Open();

			string page = (eInventoryState.Default != CGUIHelpMngr.InvenState)
				? "Inven_" + CGUIHelpMngr.InvenState.ToString()
				: "Dungeon_" + CGUIHelpMngr.DungeonState.ToString();

			for (int i = 0; i < MemPages.childCount; ++i)
			{
				Transform child = MemPages.GetChild(i);
				child.gameObject.SetActive(child.name == page);
			}

			global::CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, Close);
		}

		public override void Close()
		{
			global::CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);
			base.Close();
		}
	}
}
