namespace ObleBex
{
	/// <summary>
	/// Keeps what the shared popups show and opens their windows: the message popup (PopupWin,
	/// shown by CGUIPopUp from GetData), the item popup (Popup_ItemWin), the sale popup and the
	/// smelt popup of the inventory popups (Item_PopUps).
	/// </summary>
	public class CPopupManager
	{
		public enum CharPopUpState
		{
			MyCharaterPopUp,
			SoldierScrollPopUp,
			SoldierEquipPopUp,
			CollectionPopUp,
		}

		public enum ePopUpCharLoadState
		{
			Char,
			Scroll,
			Equip,
		}

		public enum SalePopupState
		{
			ItemPopUpOpenOne,
			ItemPopUpOpenTwo,
			MultiSalePopUpOpen,
			SoldierPopUpOpen,
		}

		public const string POPUP_WIN = "PopupWin";
		public const string ITEM_POPUP_WIN = "Popup_ItemWin";
		public const string SALE_POPUP_WIN = "Inven_SalePopupWin";
		public const string CHAR_POPUP_WIN = "Popup_CharacterWin";
		public const string INVEN_POPUPS_WIN = "Item_PopUps";

		private static CPopupManager Instance;

		public static CPopupManager GetInstance
		{
			get
			{
				if (null == Instance)
				{
					Instance = new CPopupManager();
				}
				return Instance;
			}
		}

		/// <summary>
		/// Set while a popup that must be answered (quit, emergency check) is showing; further
		/// PopUpOpen calls are ignored until it is cleared.
		/// </summary>
		public bool MemIsCanOpen = false;

		public CharPopUpState MemCharPopUpState = CharPopUpState.MyCharaterPopUp;
		public ePopUpCharLoadState MemPopUpCharLoadState = ePopUpCharLoadState.Char;
		public SalePopupState MemSalePopupState = SalePopupState.ItemPopUpOpenOne;
		// The soldier the character popup was filled with.
		public CSoldierDataBase MemPopSettingData = null;

		private CPopupData MemPopupData = new CPopupData();
		private CItemPopupData MemItemPopupData = null;
		private CSalePopupData MemSaleData = null;
		private CCharacterPopUpData MemCharPopData = null;
		private COwnItem MemOwnItem = null;

		public CPopupManager()
		{
		}

		/// <summary>
		/// Shows the message popup. okdelegate_ and candelegate_ run on the OK and cancel buttons
		/// with data_; without them the buttons close the popup.
		/// </summary>
		public void PopUpOpen(ePopupType type_, string name_, string body_, string oktext_, string canceltext_ = "", ePopUpWhere where_ = ePopUpWhere.NONE, object data_ = null, UIEventListener.VoidDelegate okdelegate_ = null, UIEventListener.VoidDelegate candelegate_ = null)
		{
			if (MemIsCanOpen)
			{
				return;
			}

			MemPopupData = new CPopupData(type_, name_, body_, oktext_, null == canceltext_ ? string.Empty : canceltext_, where_, data_, okdelegate_, candelegate_);
			global::CNGUIMngr.GetInstance.OpenGUI(POPUP_WIN);
		}

		/// <summary>
		/// The reward popup with two amounts (lucky boxes and honor).
		/// </summary>
		public void TwoRewardPopUpOpen(ePopupType type_, string name_, string body_, int onevalue_, int twovalue_, string oktext_, ePopUpWhere where_, object data_)
		{
			if (MemIsCanOpen)
			{
				return;
			}

			MemPopupData = new CPopupData(type_, name_, body_, oktext_, string.Empty, where_, data_, null, null);
			MemPopupData.MemOneValue = onevalue_;
			MemPopupData.MemTwoValue = twovalue_;
			global::CNGUIMngr.GetInstance.OpenGUI(POPUP_WIN);
		}

		public CPopupData GetData()
		{
			return MemPopupData;
		}

		public void PopupClose()
		{
			global::CNGUIMngr.GetInstance.CloseGUI(POPUP_WIN);
		}

		//--------------------------------------------------
		// item popup
		//--------------------------------------------------

		public void ItemPopUpOpen(COwnItem item_, bool issmelt_, bool equip_, eItemPopupState state_)
		{
			MemItemPopupData = new CItemPopupData();
			MemItemPopupData.MemItem = item_;
			MemItemPopupData.MemIssmelt = issmelt_;
			MemItemPopupData.MemEquip = equip_;

			INGUIWin win;
			if (global::CNGUIMngr.GetInstance.MemGUIList.TryGetValue(ITEM_POPUP_WIN, out win))
			{
				CUI_PopUp_Item itemwin = win as CUI_PopUp_Item;
				if (null != itemwin)
				{
					itemwin.SetState(state_);
				}
			}
			global::CNGUIMngr.GetInstance.OpenGUI(ITEM_POPUP_WIN);
		}

		public CItemPopupData GetItemData()
		{
			return MemItemPopupData;
		}

		public void ItemPopUpUpClose()
		{
			global::CNGUIMngr.GetInstance.CloseGUI(ITEM_POPUP_WIN);
		}

		public void SetOwnItem(COwnItem item_)
		{
			MemOwnItem = item_;
		}

		public COwnItem GetOwnItem()
		{
			return MemOwnItem;
		}

		//--------------------------------------------------
		// sale and smelt popups
		//--------------------------------------------------

		/// <summary>
		/// Shows the sale popup for item_; MemSalePopupState says which kind of sale it is.
		/// </summary>
		public void SalePopUpOpen(COwnItem item_)
		{
			MemSaleData = new CSalePopupData();
			MemSaleData.MemItem = item_;
			global::CNGUIMngr.GetInstance.OpenGUI(SALE_POPUP_WIN);
		}

		public CSalePopupData GetSaleData()
		{
			return MemSaleData;
		}

		/// <summary>
		/// Shows the smelt popup of the inventory popups for the item at index_. The popup reads
		/// the name, picture, enchant and cost from the item itself.
		/// </summary>
		public void SmeltPopupOpen(uint index_, string name_, string percentage_, int cost_, int textureNum_, uint enchant_)
		{
			COwnItem item = CInventoryManager.GetInstance.MemInven.FindItemByIndexNum(index_);
			if (null == item)
			{
				return;
			}

			INGUIWin win;
			if (false == global::CNGUIMngr.GetInstance.MemGUIList.TryGetValue(INVEN_POPUPS_WIN, out win))
			{
				return;
			}
			CUI_Inven_Popup popups = win as CUI_Inven_Popup;
			if (null == popups)
			{
				return;
			}

			global::CNGUIMngr.GetInstance.OpenGUI(INVEN_POPUPS_WIN);
			popups.SetDataSmeltPopup(item);
			popups.OpenSmeltPopup();
		}

		//--------------------------------------------------
		// character popup
		//--------------------------------------------------

		public CCharacterPopUpData GetCharPopData()
		{
			return MemCharPopData;
		}

		public void CharPopUpClose()
		{
			global::CNGUIMngr.GetInstance.CloseGUI(CHAR_POPUP_WIN);
		}

		public void SettingDataDelete()
		{
			MemPopSettingData = null;
		}
	}
}
