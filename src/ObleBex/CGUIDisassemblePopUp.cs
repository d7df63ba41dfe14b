/*
 * Confirmation popup shown before disassembling a soldier of rank 4 or above: the owning
 * CGUIDisassemble opens it with the soldier, it fills a slot copy and a name line, and it reports
 * the choice back through ReceiveResultPopUp. Init must run first to cache the widgets and hook OK
 * and Cancel.
 */
using UnityEngine;

using ObleBex;

namespace ObleBex
{
	//병사분해 팝업(SoulExtract_PopUp(형) -> Popup(동생)
	public class CGUIDisassemblePopUp : INGUIWin
	{
		/// <summary>
		/// Set by Open(mng_, data_); both button handlers call back into it, so Open must have run
		/// first.
		/// </summary>
		CGUIDisassemble MemManager = null;

		UILabel MemEnchant = null;
		UILabel MemLevel = null;
		UITexture MemTexture = null;
		UIButton MemBtnOk = null;
		UIButton MemBtnCancel = null;
		UILabel MemText_Name = null;

		public CGUIDisassemblePopUp()
		{
		}

		public override void Init()
		{
			base.Init ();

			MemEnchant = MemWin.transform.FindChild("Popup/SlotPrefab/enchant").GetComponent<UILabel>();
			MemLevel = MemWin.transform.FindChild("Popup/SlotPrefab/level").GetComponent<UILabel>();
			MemTexture = MemWin.transform.FindChild("Popup/SlotPrefab/tex_Char").GetComponent<UITexture>();
			MemText_Name = MemWin.transform.FindChild("Popup/Text_Name").GetComponent<UILabel>();
			MemBtnOk = MemWin.transform.FindChild("Popup/OK_Btn").GetComponent<UIButton>();
			MemBtnCancel = MemWin.transform.FindChild("Popup/Cancle_Btn").GetComponent<UIButton>();

			UIEventListener.Get(MemBtnOk.gameObject).onClick = OkClick;
			UIEventListener.Get(MemBtnCancel.gameObject).onClick = CancelClick;

		}

		private void OkClick( GameObject ptr_, object obj_)
		{
			// The popup closes first, then the soldier's items are checked again. If
			// SoldierItemCheck returns true, only a message appears and the manager is not told,
			// so its slot keeps the soldier.
			Close();
			//한번더 병사 확인
			if( CGUIInventoryMngr.GetInstance.SoldierItemCheck( CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad()) == true)
			{
				CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1583), 
				                                    COtherGameTextXml.GetInstance.GetGameTextData(820), COtherGameTextXml.GetInstance.GetGameTextData(1533), "");
				return;
			}
			MemManager.ReceiveResultPopUp(true);
		}
		private void CancelClick( GameObject ptr_, object obj_)
		{
			// Cancel makes the manager empty its slot before the popup closes.
			MemManager.ReceiveResultPopUp(false);
			Close();
		}

		public void Open(CGUIDisassemble mng_, CSoldierDataBase data_)
		{
			MemManager = mng_;
			DataConnect(data_);
			MemWin.SetActive(true);

			CGUIInventoryMngr.GetInstance.SetItemPopUpOpenState(eInvenItemPopUpsOpen.eDisassemble_PopupWin);
		}

		private void DataConnect(CSoldierDataBase data_)
		{
			string Msg = "";

			if( data_.enchant_ != 0)
			{
				Msg = "+" + data_.enchant_;
			}

			MemEnchant.text = Msg;
			MemLevel.text = "Lv. " + data_.level;

			MemTexture.sellectTextureNum = (int)data_.mercenaryBase_.MemTextureNumber;

			string sJobText = "";
			// Job codes 1 to 4 each pick a text; any other code leaves empty brackets, giving for
			// example "[]Name +2".
			switch( data_.mercenaryBase_.MemJobCode)
			{
			case 1:
				sJobText = COtherGameTextXml.GetInstance.GetGameTextData(1666);
				break;
			case 2:	
				sJobText = COtherGameTextXml.GetInstance.GetGameTextData(1683);
				break;
			case 3:	
				sJobText = COtherGameTextXml.GetInstance.GetGameTextData(1668);
				break;
			case 4:	
				sJobText = COtherGameTextXml.GetInstance.GetGameTextData(1754);
				break;
			}
			MemText_Name.text = "[" + sJobText + "]" + data_.mercenaryBase_.MemName + " " + Msg;
		}



		public override void Open()
		{
			// Registers Close under the window name, then hides the window after base.Open; only
			// Open(mng_, data_) makes it visible.
			CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, Close);

			base.Open ();

			this.MemWin.SetActive (false);
		}
		public override void Close()
		{
			// Removes the delegate registered in Open before the base close runs.
			CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);

			base.Close ();
		}

		public override void Update()
		{

		}
	};
}
