using System.Collections.Generic;
using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// The state behind the inventory window ("InventoryWin") and its popups ("Item_PopUps"):
	/// which soldier the centre shows, how the two lists are sorted and filtered, the picks of a
	/// multi-sale, the items worn by the hero and the three battle soldiers for the next battle,
	/// the hero's chosen main and support skills, and the open/close requests the windows send
	/// each other through here.
	/// </summary>
	public class CGUIInventoryMngr
	{
		public const int MaxParticipateSoldier = 3;
		public const string InvenWinName = "InventoryWin";
		public const string PopupWinName = "Item_PopUps";
		public const string SkillPopupWinName = "SkillChoice_PopUp";

		public enum eSoldierOnOffState
		{
			OFF = 0,
			ON,
		}

		/// <summary>
		/// Enchant mode sent with a smelt request: plain, or with a protection stone.
		/// </summary>
		public enum eItemSmelting
		{
			ITEM = 0,
			ITEM_STONE,
		}

		/// <summary>
		/// How the shop was opened: on its own, or over the inventory.
		/// </summary>
		public enum eShopOpenState
		{
			None = 0,
			Shop,
		}

		private static CGUIInventoryMngr Instance;

		// 정렬 캐시와 판매 선택
		private CGUIInventoryData MemInvenData = new CGUIInventoryData();
		private eInventorySort MemLastLeftSort = eInventorySort.LeftDefaultAll;
		private eInventorySort MemLastRightSort = eInventorySort.RightDefaultAll;
		private bool MemSoldierOpenScrollSort = true;
		private bool MemItemOpenScrollSort = true;

		// 가운데 용병
		private CSoldierDataBase MemInvenSoldierLoad = null;
		private byte MemCenterBtnMode = 6;

		// 출전
		private bool MemParticipate = false;
		private CSoldierDataBase[] MemSoldierSlotData = new CSoldierDataBase[MaxParticipateSoldier];

		// 다음 전투의 장비: [0] 무기, [1] 방어구
		private COwnItem[] MemMyEquipItem = new COwnItem[2];
		private COwnItem[] MemSoldierOneEquipItem = new COwnItem[2];
		private COwnItem[] MemSoldierTwoEquipItem = new COwnItem[2];
		private COwnItem[] MemSoldierThreeEquipItem = new COwnItem[2];
		private COwnItem[] MemFriendSoldierEquipItem = new COwnItem[2];

		// 주력기(액티브) / 보조기(패시브)
		private CSkillData[] MemChoiceSkill = new CSkillData[2];
		private CSkillData[] MemCancelChoiceSkill = new CSkillData[2];
		private CPassiveSkill[] MemPsChoiceSkill = new CPassiveSkill[2];
		private CPassiveSkill[] MemPsCancelChoiceSkill = new CPassiveSkill[2];
		private byte[] MemSkillSlot = new byte[4];
		private UISprite[] MemSkillCheck = new UISprite[4];
		private List<byte> MemCheckSkill = new List<byte>();

		// 팝업
		private COwnItem MemOptionPopUpData = null;
		private int MemTakeMaterialItemCount = 0;
		private uint MemItemfailCount = 0;
		private uint MemStonefailCount = 0;
		private bool MemInjectionUpdateRequest = false;
		private bool MemDisassembleUpdateRequest = false;
		private int MemEquipType = 0;
		private int MemUEquipType = 0;
		private bool MemInventoryNew = false;

		public bool MemMultiSaleOn_Item = false;
		public bool MemMultiSaleOn_Soldier = false;
		public bool MemItemEquipError = false;
		public bool MemItemEquipErrors = false;
		public bool MemMyCharInfo = false;
		public byte MemSkillPopUpOpenType = 0;
		public eShopOpenState MemShopOpenState = eShopOpenState.None;
		public string MemLevelUpText = string.Empty;

		public static CGUIInventoryMngr GetInstance
		{
			get
			{
				if (null == Instance)
				{
					Instance = new CGUIInventoryMngr();
				}
				return Instance;
			}
		}

		#region 창

		/// <summary>
		/// The inventory window once registered, else null.
		/// </summary>
		public CUI_SoldierInventory GetInvenWin()
		{
			if (!CNGUIMngr.GetInstance.MemGUIList.ContainsKey(InvenWinName))
			{
				return null;
			}
			CUI_SoldierInventory win_ = CNGUIMngr.GetInstance.MemGUIList[InvenWinName] as CUI_SoldierInventory;
			return (null == win_ || null == win_.MemWin) ? null : win_;
		}

		/// <summary>
		/// The inventory window while it is on screen, else null.
		/// </summary>
		private CUI_SoldierInventory GetOpenInvenWin()
		{
			CUI_SoldierInventory win_ = GetInvenWin();
			return (null != win_ && win_.MemWin.activeInHierarchy) ? win_ : null;
		}

		private CUI_Inven_Popup GetPopupWin()
		{
			if (!CNGUIMngr.GetInstance.MemGUIList.ContainsKey(PopupWinName))
			{
				return null;
			}
			CUI_Inven_Popup win_ = CNGUIMngr.GetInstance.MemGUIList[PopupWinName] as CUI_Inven_Popup;
			return (null == win_ || null == win_.MemWin) ? null : win_;
		}

		/// <summary>
		/// Opens the popup layer with the inventory, so its popups can be shown over it.
		/// </summary>
		public void PopUpWindow()
		{
			if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey(PopupWinName))
			{
				CNGUIMngr.GetInstance.OpenGUI(PopupWinName);
			}
		}

		/// <summary>
		/// When the inventory closes: the popup layer closes with it and the shop is no longer
		/// opened over it.
		/// </summary>
		public void FindOpenWindowCheck()
		{
			CUI_Inven_Popup popup_ = GetPopupWin();
			if (null != popup_ && popup_.MemWin.activeInHierarchy)
			{
				CNGUIMngr.GetInstance.CloseGUI(PopupWinName);
			}
			MemShopOpenState = eShopOpenState.None;
		}

		public void SetActivePopupBackImg(bool active_)
		{
			CUI_Inven_Popup popup_ = GetPopupWin();
			if (null != popup_)
			{
				popup_.SetActivePopupBackImg(active_);
			}
		}

		public void SetItemPopUpOpenState(eInvenItemPopUpsOpen state_)
		{
		}

		public void OpenPopupAlarm(string text_)
		{
			CUI_Inven_Popup popup_ = GetPopupWin();
			if (null != popup_)
			{
				popup_.OpenAlarmPopup(text_);
			}
		}

		public void OpenPopupResult(string name_, COwnItem data_, int type_)
		{
			CUI_Inven_Popup popup_ = GetPopupWin();
			if (null != popup_)
			{
				popup_.OpenResultPopup(name_, data_, type_);
			}
		}

		/// <summary>
		/// Sale popup for the item last picked in the list.
		/// </summary>
		public void OpenPopupSale()
		{
			CUI_Inven_Popup popup_ = GetPopupWin();
			if (null != popup_)
			{
				popup_.OpenSalePopup((int)eOwnType.ITEM_PACKET);
			}
		}

		/// <summary>
		/// Opens the shop over the inventory on tab_.
		/// </summary>
		private void OpenShop(eShopTabState tab_)
		{
			if (!CNGUIMngr.GetInstance.MemGUIList.ContainsKey("Shop_NormalWin"))
			{
				return;
			}
			CGUIShop shop_ = CNGUIMngr.GetInstance.MemGUIList["Shop_NormalWin"] as CGUIShop;
			if (null == shop_)
			{
				return;
			}
			MemShopOpenState = eShopOpenState.Shop;
			shop_.MemBtnFlag = true;
			shop_.MemData = tab_;
			CNGUIMngr.GetInstance.OpenGUI("Shop_NormalWin");
		}

		/// <summary>
		/// "Not enough gold" answered with yes: the gold tab of the shop opens.
		/// </summary>
		public void MoveShop(GameObject obj_, object data_)
		{
			CPopupManager.GetInstance.PopupClose();
			OpenShop(eShopTabState.GOLD);
		}

		#endregion

		#region 정렬

		public eInventorySort GetLastLeftScrollSort()
		{
			return MemLastLeftSort;
		}

		public eInventorySort GetLastRightScrollSort()
		{
			return MemLastRightSort;
		}

		/// <summary>
		/// The next sort of the list starts from its top.
		/// </summary>
		public void SetSoldierOpenScoll_Sort(bool reset_)
		{
			MemSoldierOpenScrollSort = reset_;
		}

		public void SetItemOpenScoll_Sort(bool reset_)
		{
			MemItemOpenScrollSort = reset_;
		}

		/// <summary>
		/// Forgets the kept order of the item list; the next default sort orders it afresh.
		/// </summary>
		public void ResetSort_Item()
		{
			MemInvenData.AllClearItem();
		}

		/// <summary>
		/// Fills the item list with the bag, filtered and ordered as sort_ says: RightFilter_All
		/// everything, Weapon weapons, Armor the other equipment, Material the rest; new items
		/// first, then equipment, higher grade, higher enchant and lower code. RightDefaultAll keeps
		/// the order it had since the last ResetSort_Item and adds new items after it.
		/// </summary>
		public void SetRightScrollSort(eInventorySort sort_)
		{
			// Items an equip reply left in the bag while worn are not listed.
			CInventoryManager.GetInstance.MyInvenItemCountCheck();
			List<COwnItem> bag_ = new List<COwnItem>(CInventoryManager.GetInstance.MemInven.MemInven.Values);
			List<COwnItem> list_;

			if (eInventorySort.RightDefaultAll == sort_ && MemInvenData.GetSortItem(sort_))
			{
				Dictionary<uint, COwnItem> byIndex_ = new Dictionary<uint, COwnItem>();
				foreach (COwnItem item_ in bag_)
				{
					byIndex_[item_.MemItemIndex] = item_;
				}

				list_ = new List<COwnItem>();
				foreach (COwnItem kept_ in MemInvenData.GetSortItemData(sort_))
				{
					COwnItem item_;
					if (byIndex_.TryGetValue(kept_.MemItemIndex, out item_))
					{
						list_.Add(item_);
						byIndex_.Remove(kept_.MemItemIndex);
					}
				}
				List<COwnItem> added_ = new List<COwnItem>(byIndex_.Values);
				added_.Sort(CompareItem);
				list_.AddRange(added_);
			}
			else
			{
				list_ = bag_.FindAll(p => IsInFilter(p, sort_));
				list_.Sort(CompareItem);
			}

			if (IsRightSort(sort_))
			{
				MemInvenData.SetDefaultItem(list_, sort_);
				MemLastRightSort = sort_;
			}

			CGUIInventoryRender.GetInstance.InvenItemList = list_;
			CGUIInventoryRender.GetInstance.RefreshItemScroll(MemItemOpenScrollSort);
			MemItemOpenScrollSort = false;
			CGUIInventoryRender.GetInstance.SetUseItemCount(bag_.Count);
			SetRightScrollCount(bag_.Count);
		}

		private static bool IsRightSort(eInventorySort sort_)
		{
			return sort_ == eInventorySort.RightDefaultAll || sort_ == eInventorySort.RightFilter_All
				|| sort_ == eInventorySort.RightFilter_Weapon || sort_ == eInventorySort.RightFilter_Armor
				|| sort_ == eInventorySort.RightFilter_Material;
		}

		private static bool IsInFilter(COwnItem item_, eInventorySort sort_)
		{
			CEquipItem equip_ = (null == item_.MemBaseItem) ? null : item_.MemBaseItem as CEquipItem;
			switch (sort_)
			{
				case eInventorySort.RightFilter_Weapon:
					return null != equip_ && equip_.MemEquipType == CBaseItem.eEquipType.WEAPON;
				case eInventorySort.RightFilter_Armor:
					return null != equip_ && equip_.MemEquipType != CBaseItem.eEquipType.WEAPON;
				case eInventorySort.RightFilter_Material:
					return null == equip_;
			}
			return true;
		}

		private static int CompareItem(COwnItem a_, COwnItem b_)
		{
			if (a_.MemNewItem != b_.MemNewItem)
			{
				return a_.MemNewItem ? -1 : 1;
			}
			bool aEquip_ = a_.MemBaseItem is CEquipItem;
			bool bEquip_ = b_.MemBaseItem is CEquipItem;
			if (aEquip_ != bEquip_)
			{
				return aEquip_ ? -1 : 1;
			}
			if (aEquip_)
			{
				if (a_.MemGrade != b_.MemGrade)
				{
					return b_.MemGrade.CompareTo(a_.MemGrade);
				}
				if (a_.MemEnchantSlot != b_.MemEnchantSlot)
				{
					return b_.MemEnchantSlot.CompareTo(a_.MemEnchantSlot);
				}
			}
			int aCode_ = (null == a_.MemBaseItem) ? 0 : a_.MemBaseItem.MemItemCode;
			int bCode_ = (null == b_.MemBaseItem) ? 0 : b_.MemBaseItem.MemItemCode;
			if (aCode_ != bCode_)
			{
				return aCode_.CompareTo(bCode_);
			}
			return a_.MemItemIndex.CompareTo(b_.MemItemIndex);
		}

		/// <summary>
		/// Fills the soldier list: soldiers in battle slots first in slot order, then the rest by
		/// rank, level, attribute and code, all from the highest; LeftFilter_Num0 to Num3 keep one
		/// attribute group (A to D) only.
		/// </summary>
		public void SetLeftScrollSort(eInventorySort sort_)
		{
			List<CSoldierDataBase> all_ = new List<CSoldierDataBase>(SoldierBaseData.GetInstance.MemMercenaryData.Values);
			List<CSoldierDataBase> list_ = all_.FindAll(p => IsInGroup(p, sort_));
			list_.Sort(CompareSoldier);

			MemInvenData.SetDefaultSoldier(list_, sort_);
			if (!IsRightSort(sort_))
			{
				MemLastLeftSort = sort_;
			}

			CGUIInventoryRender.GetInstance.InvenSoldierList = list_;
			CGUIInventoryRender.GetInstance.RefreshSoldierScroll(MemSoldierOpenScrollSort);
			MemSoldierOpenScrollSort = false;
			SetLeftScrollCount(all_.Count);
		}

		private static bool IsInGroup(CSoldierDataBase soldier_, eInventorySort sort_)
		{
			eCharAttribute attribute_ = (null == soldier_.mercenaryBase_) ? eCharAttribute.ALL : soldier_.mercenaryBase_.MemAttribute;
			switch (sort_)
			{
				case eInventorySort.LeftFilter_Num0: return attribute_ == eCharAttribute.GROUP_A;
				case eInventorySort.LeftFilter_Num1: return attribute_ == eCharAttribute.GROUP_B;
				case eInventorySort.LeftFilter_Num2: return attribute_ == eCharAttribute.GROUP_C;
				case eInventorySort.LeftFilter_Num3: return attribute_ == eCharAttribute.GROUP_D;
			}
			return true;
		}

		private static int CompareSoldier(CSoldierDataBase a_, CSoldierDataBase b_)
		{
			bool aSlot_ = a_.slot_ != 0;
			bool bSlot_ = b_.slot_ != 0;
			if (aSlot_ != bSlot_)
			{
				return aSlot_ ? -1 : 1;
			}
			if (aSlot_ && a_.slot_ != b_.slot_)
			{
				return a_.slot_.CompareTo(b_.slot_);
			}

			int aRank_ = (null == a_.mercenaryBase_) ? 0 : (int)a_.mercenaryBase_.MemRank;
			int bRank_ = (null == b_.mercenaryBase_) ? 0 : (int)b_.mercenaryBase_.MemRank;
			if (aRank_ != bRank_)
			{
				return bRank_.CompareTo(aRank_);
			}
			if (a_.level != b_.level)
			{
				return b_.level.CompareTo(a_.level);
			}
			int aAttr_ = (null == a_.mercenaryBase_) ? 0 : (int)a_.mercenaryBase_.MemAttribute;
			int bAttr_ = (null == b_.mercenaryBase_) ? 0 : (int)b_.mercenaryBase_.MemAttribute;
			if (aAttr_ != bAttr_)
			{
				return bAttr_.CompareTo(aAttr_);
			}
			if (a_.code_ != b_.code_)
			{
				return b_.code_.CompareTo(a_.code_);
			}
			return a_.pk_.CompareTo(b_.pk_);
		}

		/// <summary>
		/// Shows "count / capacity" over the soldier list.
		/// </summary>
		public void SetLeftScrollCount(int count_)
		{
			CUI_SoldierInventory win_ = GetInvenWin();
			if (null != win_)
			{
				win_.SoldierCount(count_);
			}
		}

		public void SetRightScrollCount(int count_)
		{
			CUI_SoldierInventory win_ = GetOpenInvenWin();
			if (null != win_)
			{
				win_.ItemCount(count_);
			}
		}

		public void ItemGroupAllBtnSetting()
		{
			CUI_SoldierInventory win_ = GetOpenInvenWin();
			if (null != win_)
			{
				win_.GetItemGroupAllBtn();
			}
		}

		public void SoldierGroupAllBtnSetting()
		{
			CUI_SoldierInventory win_ = GetInvenWin();
			if (null != win_)
			{
				win_.GetSoldierGroupAllBtn();
			}
		}

		#endregion

		#region 목록 클릭

		/// <summary>
		/// An item of the list was clicked: picked or unpicked during a multi-sale, else shown in
		/// its popup (materials and consumables in the material popup).
		/// </summary>
		public void ClickItem(COwnItem item_)
		{
			if (null == item_)
			{
				return;
			}

			CGUIInventoryRender render_ = CGUIInventoryRender.GetInstance;
			if (MemMultiSaleOn_Item)
			{
				MemInvenData.AddPick_Items(item_);
				render_.MemCheckItem[item_.MemItemIndex] = MemInvenData.GetPick_Items().Exists(p => p.MemItemIndex == item_.MemItemIndex);
				render_.RefreshItemScroll(false);
				return;
			}

			MemInvenData.SetLastPick_Item(item_);

			CBaseItem.eItemType type_ = (null == item_.MemBaseItem) ? CBaseItem.eItemType.ETC : item_.MemBaseItem.MemItemType;
			if (!(item_.MemBaseItem is CEquipItem) && (type_ == CBaseItem.eItemType.ETC || type_ == CBaseItem.eItemType.CONSUME))
			{
				CUI_Inven_Popup popup_ = GetPopupWin();
				if (null != popup_)
				{
					popup_.OpenMaterialPopup(type_ == CBaseItem.eItemType.ETC ? 1 : 0, item_);
				}
				return;
			}

			if (item_.MemNewItem)
			{
				item_.MemNewItem = false;
				render_.RefreshItemScroll(false);
			}

			CUI_SoldierInventory win_ = GetInvenWin();
			if (null != win_)
			{
				win_.OpenItemInfo_Right(item_);
			}
		}

		/// <summary>
		/// A soldier of the list was clicked: picked or unpicked during a multi-sale, handed to the
		/// open disassemble, enchant, breakthrough or combine panel as material, shown in its popup
		/// when it is already in the centre, else brought to the centre.
		/// </summary>
		public void ClickSoldier(CSoldierDataBase soldier_)
		{
			if (null == soldier_)
			{
				return;
			}

			CGUIInventoryRender render_ = CGUIInventoryRender.GetInstance;
			if (MemMultiSaleOn_Soldier)
			{
				MemInvenData.AddPick_Soldiers(soldier_);
				render_.MemCheckSoldier[soldier_.pk_] = MemInvenData.GetPick_Soldiers().Exists(p => p.pk_ == soldier_.pk_);
				render_.RefreshSoldierScroll(false);
				return;
			}

			MemInvenData.SetLastPick_Soldier(soldier_);

			CUI_SoldierInventory win_ = GetInvenWin();
			if (null == win_)
			{
				return;
			}

			if (win_.GetSoldierDataRequest())
			{
				win_.ChangeSlotData(soldier_, 1);
				return;
			}

			switch (MemCenterBtnMode)
			{
				case (byte)BUTTONSET.ON_BUTTON_BREAKTHROUGH:
					win_.OpenSoldierBreakthrough(soldier_, 1);
					return;
				case (byte)BUTTONSET.ON_BUTTON_PROMOTE:
					win_.OpenSoldierCombine(soldier_, 1);
					return;
				case (byte)BUTTONSET.ON_BUTTON_ENCHANT:
					win_.OpenSoldierEnchant(soldier_, 1);
					return;
			}

			if (null != MemInvenSoldierLoad && MemInvenSoldierLoad.pk_ == soldier_.pk_)
			{
				win_.OpenSoldierInfo(soldier_);
				return;
			}

			if (soldier_.newSoldier)
			{
				soldier_.newSoldier = false;
				render_.RefreshSoldierScroll(false);
			}

			ShowInCenter(soldier_);
			win_.OnOffCenterBtn(0 != soldier_.slot_ ? (int)BUTTONSET.SOLDIER_INFO : (int)BUTTONSET.CHAR_INFO);
			win_.MemCenter.CenterBtnState();
			if (null != win_.MemParticipate)
			{
				win_.MemParticipate.ParticipateArrow(false);
			}
		}

		/// <summary>
		/// Brings soldier_ (the hero for null) to the centre: its info, its worn items and its
		/// model, which the render loads on the next frames.
		/// </summary>
		private void ShowInCenter(CSoldierDataBase soldier_)
		{
			SetInvenSoldierLoad(soldier_);
			CGUIInventoryRender render_ = CGUIInventoryRender.GetInstance;
			render_.MemInvenModelState = false;
			render_.MemInvenCharLoadState = CGUIInventoryRender.eCharacterLoadState.ON;
			render_.ModelInfo();

			CUI_SoldierInventory win_ = GetInvenWin();
			if (null != win_)
			{
				win_.MemCenter.ItemEquipUpdate();
			}
			// The lock marks of the items follow the job shown in the centre.
			render_.RefreshItemScroll(false);
		}

		#endregion

		#region 판매

		public COwnItem GetLastPick_Item()
		{
			return MemInvenData.GetLastPick_Item();
		}

		public CSoldierDataBase GetLastPick_Soldier()
		{
			return MemInvenData.GetLastPick_Soldier();
		}

		public List<COwnItem> GetPick_Items()
		{
			return MemInvenData.GetPick_Items();
		}

		public List<CSoldierDataBase> GetPick_Soldiers()
		{
			return MemInvenData.GetPick_Soldiers();
		}

		public void ClearPick_Items()
		{
			MemInvenData.ClearPick_Items();
			CGUIInventoryRender.GetInstance.MemCheckItem.Clear();
			CGUIInventoryRender.GetInstance.RefreshItemScroll(false);
		}

		public void ClearPick_Soldiers()
		{
			MemInvenData.ClearPick_Soldiers();
			CGUIInventoryRender.GetInstance.MemCheckSoldier.Clear();
			CGUIInventoryRender.GetInstance.RefreshSoldierScroll(false);
		}

		/// <summary>
		/// Turns soldier multi-sale on or off. On: the list clicks pick soldiers, the sort button
		/// becomes the cancel button and the centre is cleared. Off: picks are dropped and the
		/// sale and sort buttons come back.
		/// </summary>
		public void MultiSaleOnOff_Soldier(bool on_)
		{
			MemMultiSaleOn_Soldier = on_;
			ClearPick_Soldiers();

			CUI_SoldierInventory win_ = GetOpenInvenWin();
			if (null == win_)
			{
				return;
			}
			win_.OnOffSaleBtn(0, !on_, true);
			if (on_)
			{
				win_.OnOffCenterBtn((int)BUTTONSET.OFF_SOLDIER);
				HideCenterModel();
			}
		}

		public void MultiSaleOnOff_Item(bool on_)
		{
			MemMultiSaleOn_Item = on_;
			ClearPick_Items();

			CUI_SoldierInventory win_ = GetOpenInvenWin();
			if (null == win_)
			{
				return;
			}
			win_.OnOffSaleBtn(1, !on_, true);
			if (on_)
			{
				win_.OnOffCenterBtn((int)BUTTONSET.OFF_SOLDIER);
				HideCenterModel();
			}
		}

		private void HideCenterModel()
		{
			GameObject model_ = CGUIInventoryRender.GetInstance.MemInvenModel;
			if (null != model_)
			{
				model_.SetActive(false);
			}
		}

		/// <summary>
		/// The sale button of the soldier list: the first press starts picking, the next one sells
		/// what was picked.
		/// </summary>
		public void LeftSale()
		{
			if (!MemMultiSaleOn_Soldier)
			{
				MultiSaleOnOff_Soldier(true);
				return;
			}
			if (0 == GetPick_Soldiers().Count)
			{
				return;
			}
			CUI_Inven_Popup popup_ = GetPopupWin();
			if (null != popup_)
			{
				popup_.OpenMultiSalePopup((int)eOwnType.SOLDIER);
			}
		}

		public void RightSale()
		{
			if (!MemMultiSaleOn_Item)
			{
				MultiSaleOnOff_Item(true);
				return;
			}
			if (0 == GetPick_Items().Count)
			{
				return;
			}
			CUI_Inven_Popup popup_ = GetPopupWin();
			if (null != popup_)
			{
				popup_.OpenMultiSalePopup((int)eOwnType.ITEM_PACKET);
			}
		}

		/// <summary>
		/// An item left the bag by a sale: picks are dropped, its popup closes and the item list
		/// is drawn again without it.
		/// </summary>
		public void SaleItem()
		{
			MemInvenData.ClearPick_Items();
			CGUIInventoryRender.GetInstance.MemCheckItem.Clear();

			COwnItem last_ = MemInvenData.GetLastPick_Item();
			if (null != last_ && null == CInventoryManager.GetInstance.MemInven.FindItemByIndexNum(last_.MemItemIndex))
			{
				MemInvenData.SetLastPick_Item(null);
			}

			CUI_SoldierInventory win_ = GetOpenInvenWin();
			if (null == win_)
			{
				return;
			}
			win_.CloseItemInfo_Right();
			SetRightScrollSort(MemLastRightSort);
		}

		/// <summary>
		/// A soldier card was sold: when it was in the centre the hero comes back there, and the
		/// soldier list is drawn again without it.
		/// </summary>
		public void SaleSoldier()
		{
			MemInvenData.ClearPick_Soldiers();
			CGUIInventoryRender.GetInstance.MemCheckSoldier.Clear();

			Dictionary<uint, CSoldierDataBase> owned_ = SoldierBaseData.GetInstance.MemMercenaryData;
			CSoldierDataBase last_ = MemInvenData.GetLastPick_Soldier();
			if (null != last_ && !owned_.ContainsKey(last_.pk_))
			{
				MemInvenData.SetLastPick_Soldier(null);
			}

			CUI_SoldierInventory win_ = GetOpenInvenWin();
			if (null != MemInvenSoldierLoad && !owned_.ContainsKey(MemInvenSoldierLoad.pk_))
			{
				if (null != win_)
				{
					win_.CloseSoldierInfo();
					ShowInCenter(null);
					win_.OnOffCenterBtn((int)BUTTONSET.OFF_INFO);
				}
				else
				{
					SetInvenSoldierLoad(null);
				}
			}

			if (null != win_)
			{
				SetLeftScrollSort(MemLastLeftSort);
			}
		}

		/// <summary>
		/// Whether the soldier wears any item; a soldier with gear on cannot be sold or combined.
		/// </summary>
		public bool SoldierItemCheck(CSoldierDataBase soldier_)
		{
			if (null == soldier_)
			{
				return false;
			}
			List<_stItemData> worn_ = CPlayerManager.GetInstance.MyPlayerData.equipData;
			return null != worn_ && worn_.Exists(p => p.pk_ != 0 && p.pk_ == soldier_.pk_);
		}

		#endregion

		#region 가운데 용병

		public CSoldierDataBase GetInvenSoldierLoad()
		{
			return MemInvenSoldierLoad;
		}

		public void SetInvenSoldierLoad(CSoldierDataBase soldier_)
		{
			MemInvenSoldierLoad = soldier_;
		}

		/// <summary>
		/// The hero back in the centre (the portrait was clicked).
		/// </summary>
		public void ChangeDefault()
		{
			CUI_SoldierInventory win_ = GetInvenWin();
			if (null != win_)
			{
				win_.CloseSoldierInfo();
			}
			ShowInCenter(null);
			if (null != win_)
			{
				win_.OnOffCenterBtn((int)BUTTONSET.OFF_INFO);
			}
		}

		/// <summary>
		/// The soldier in the centre changed (soul injection result): its info is shown again.
		/// </summary>
		public void ChangeCenter(CSoldierDataBase soldier_)
		{
			SetInvenSoldierLoad(soldier_);
			CGUIInventoryRender.GetInstance.ModelInfo();
			CUI_SoldierInventory win_ = GetInvenWin();
			if (null != win_)
			{
				win_.MemCenter.ItemEquipUpdate();
			}
		}

		/// <summary>
		/// When the inventory closes: nothing stays in the centre.
		/// </summary>
		public void CharacterClear()
		{
			SetInvenSoldierLoad(null);
			MemParticipate = false;
			MemCenterBtnMode = (byte)BUTTONSET.ON_BUTTON_ALL;
			CGUIInventoryRender.GetInstance.MemInvenCharLoadState = CGUIInventoryRender.eCharacterLoadState.NONE;
			CGUIInventoryRender.GetInstance.InvenModelDestroy();
		}

		/// <summary>
		/// Lights the centre buttons for a mode (BUTTONSET.ON_BUTTON_*) and sets the text over the
		/// soldier list; a soldier clicked while a mode's panel is open goes to that panel.
		/// </summary>
		public void CenterBtnEffect(byte state_, byte effect_ = 0)
		{
			MemCenterBtnMode = state_;
			CUI_SoldierInventory win_ = GetInvenWin();
			if (null == win_)
			{
				return;
			}
			win_.TopDataTextSetting(state_);
			win_.MemCenter.BtnBgEftSetting(state_);
		}

		public void OpenBreakthrough()
		{
			CUI_SoldierInventory win_ = GetInvenWin();
			if (null != win_ && null != MemInvenSoldierLoad)
			{
				win_.OpenSoldierBreakthrough(MemInvenSoldierLoad, 0);
			}
		}

		public void OpenCombine()
		{
			CUI_SoldierInventory win_ = GetInvenWin();
			if (null != win_ && null != MemInvenSoldierLoad)
			{
				win_.OpenSoldierCombine(MemInvenSoldierLoad, 0);
			}
		}

		public void OpenSmelt()
		{
			CUI_SoldierInventory win_ = GetInvenWin();
			if (null != win_ && null != MemInvenSoldierLoad)
			{
				win_.OpenSoldierEnchant(MemInvenSoldierLoad, 0);
			}
		}

		/// <summary>
		/// The enchant reply came: success_ tells which effect the enchant panel plays.
		/// </summary>
		public void SoldierEnchantStart(bool success_)
		{
			CUI_SoldierInventory win_ = GetInvenWin();
			if (null != win_)
			{
				win_.EnchantEftStart(success_);
			}
		}

		public void EndEnchant()
		{
			CUI_SoldierInventory win_ = GetInvenWin();
			if (null == win_)
			{
				return;
			}
			win_.EndEnchant();
			RefreshSoldierView();
		}

		public void EndBreakthrough()
		{
			CUI_SoldierInventory win_ = GetInvenWin();
			if (null == win_)
			{
				return;
			}
			win_.EndBreakthrough();
			RefreshSoldierView();
		}

		/// <summary>
		/// The combine effect ended: the new soldier is the one in the centre.
		/// </summary>
		public void EndCombine(CSoldierDataBase newSoldier_)
		{
			CUI_SoldierInventory win_ = GetInvenWin();
			if (null == win_)
			{
				return;
			}
			win_.EndCombine();
			if (null != newSoldier_)
			{
				ShowInCenter(newSoldier_);
			}
			SetLeftScrollSort(MemLastLeftSort);
		}

		private void RefreshSoldierView()
		{
			if (null != MemInvenSoldierLoad)
			{
				CSoldierDataBase now_ = SoldierBaseData.GetInstance.LoadCardData(MemInvenSoldierLoad.pk_);
				if (null != now_)
				{
					MemInvenSoldierLoad = now_;
				}
			}
			CGUIInventoryRender.GetInstance.ModelInfo();
			SetLeftScrollSort(MemLastLeftSort);
		}

		public void SoldierEnchantClose()
		{
			CUI_SoldierInventory win_ = GetInvenWin();
			if (null != win_)
			{
				win_.CloseSoldierEnchant();
			}
		}

		public void SoldierBreakthroughClose()
		{
			CUI_SoldierInventory win_ = GetInvenWin();
			if (null != win_)
			{
				win_.CloseSoldierBreakthrough();
			}
		}

		public void SoldierCombineClose()
		{
			CUI_SoldierInventory win_ = GetInvenWin();
			if (null != win_)
			{
				win_.CloseSoldierCombine();
			}
		}

		public void SoulInjectionClose()
		{
			CUI_SoldierInventory win_ = GetInvenWin();
			if (null != win_)
			{
				win_.CloseSoulInjection();
			}
		}

		public void DisassembleClose()
		{
			CUI_SoldierInventory win_ = GetInvenWin();
			if (null != win_)
			{
				win_.CloseDisassemble();
			}
		}

		public void SetInjectionUpdateRequest(bool request_)
		{
			MemInjectionUpdateRequest = request_;
		}

		public bool GetInjectionUpdateRequest()
		{
			return MemInjectionUpdateRequest;
		}

		public void SetDisassembleUpdateRequest(bool request_)
		{
			MemDisassembleUpdateRequest = request_;
		}

		public bool GetDisassembleUpdateRequest()
		{
			return MemDisassembleUpdateRequest;
		}

		/// <summary>
		/// The team buff explanation window, registered on first use.
		/// </summary>
		public void OpenTeamBuff()
		{
			if (!CNGUIMngr.GetInstance.MemGUIList.ContainsKey("TeamBuffWin"))
			{
				CNGUIMngr.GetInstance.SetUIClass("TeamBuffWin", new CGUITeamBuff(), 1, UIAnchor.Side.Center);
			}
			CNGUIMngr.GetInstance.OpenGUI("TeamBuffWin");
		}

		#endregion

		#region 출전

		/// <summary>
		/// Opens the battle team panel. With an unplaced soldier in the centre the slot arrows
		/// show where it can go and a slot click places it; otherwise a slot click shows that
		/// slot's soldier.
		/// </summary>
		public void OpenExhibits()
		{
			CUI_SoldierInventory win_ = GetInvenWin();
			if (null == win_)
			{
				return;
			}
			win_.MemParticipate.Open();

			bool place_ = (null != MemInvenSoldierLoad && 0 == MemInvenSoldierLoad.slot_);
			win_.MemParticipate.ParticipateArrow(place_);
			SetParticipate(!place_);
		}

		/// <summary>
		/// OFF closes the battle team panel, ON opens it.
		/// </summary>
		public void SoldierParticipate(int state_)
		{
			if ((int)eSoldierOnOffState.ON == state_)
			{
				OpenExhibits();
				return;
			}

			CUI_SoldierInventory win_ = GetInvenWin();
			if (null != win_)
			{
				win_.MemParticipate.Clase();
			}
			ParticipateArrowAllOff();
			SetParticipate(false);
		}

		public bool GetParticipate()
		{
			return MemParticipate;
		}

		public void SetParticipate(bool participate_)
		{
			MemParticipate = participate_;
		}

		public void ParticipateArrowAllOff()
		{
			CUI_SoldierInventory win_ = GetInvenWin();
			if (null != win_)
			{
				win_.MemParticipate.ParticipateArrow(false);
			}
		}

		/// <summary>
		/// Reads the three battle slots from the registry.
		/// </summary>
		public void SoldierEquipSetting()
		{
			for (int i = 0; i < MaxParticipateSoldier; ++i)
			{
				MemSoldierSlotData[i] = cRegistSoldier.GetInstance.GetData(i + 1);
			}
		}

		/// <summary>
		/// Forgets the battle slots read for the team panel.
		/// </summary>
		public void CloesSoldierEquipSetting()
		{
			for (int i = 0; i < MaxParticipateSoldier; ++i)
			{
				MemSoldierSlotData[i] = null;
			}
		}

		/// <summary>
		/// After a slot change: the registry is rebuilt from the soldiers' slots and the team
		/// buffs are worked out again.
		/// </summary>
		public void SoldierUpdataEquip()
		{
			cRegistSoldier.GetInstance.AllDeleteData();
			foreach (CSoldierDataBase soldier_ in SoldierBaseData.GetInstance.MemMercenaryData.Values)
			{
				if (0 != soldier_.slot_)
				{
					cRegistSoldier.GetInstance.SetData(soldier_);
				}
			}
			SoldierEquipSetting();

			CUI_SoldierInventory win_ = GetInvenWin();
			if (null != win_)
			{
				win_.BuffTextSetting();
			}
		}

		public CSoldierDataBase GetSoldierSlotDataOne() { return MemSoldierSlotData[0]; }
		public CSoldierDataBase GetSoldierSlotDataTwo() { return MemSoldierSlotData[1]; }
		public CSoldierDataBase GetSoldierSlotDataThree() { return MemSoldierSlotData[2]; }
		public void SetSoldierSlotDataOne(CSoldierDataBase soldier_) { MemSoldierSlotData[0] = soldier_; }
		public void SetSoldierSlotDataTwo(CSoldierDataBase soldier_) { MemSoldierSlotData[1] = soldier_; }
		public void SetSoldierSlotDataThree(CSoldierDataBase soldier_) { MemSoldierSlotData[2] = soldier_; }

		#endregion

		#region 전투 장비

		public void SetMyEquipItem(COwnItem item_, byte part_) { SetEquip(MemMyEquipItem, item_, part_); }
		public void SetSoldierOneEquipItem(COwnItem item_, byte part_) { SetEquip(MemSoldierOneEquipItem, item_, part_); }
		public void SetSoldierTwoEquipItem(COwnItem item_, byte part_) { SetEquip(MemSoldierTwoEquipItem, item_, part_); }
		public void SetSoldierThreeEquipItem(COwnItem item_, byte part_) { SetEquip(MemSoldierThreeEquipItem, item_, part_); }
		public void SetFriendSoldierEquipItem(COwnItem item_, int part_) { SetEquip(MemFriendSoldierEquipItem, item_, part_); }

		public COwnItem[] GetMyEquipItems() { return MemMyEquipItem; }
		public COwnItem GetMyEquipItem(int part_) { return GetEquip(MemMyEquipItem, part_); }
		public COwnItem[] GetSoldierOneEquipItem() { return MemSoldierOneEquipItem; }
		public COwnItem GetSoldierOneEquipItem(int part_) { return GetEquip(MemSoldierOneEquipItem, part_); }
		public COwnItem GetSoldierTwoEquipItem(int part_) { return GetEquip(MemSoldierTwoEquipItem, part_); }
		public COwnItem GetSoldierThreeEquipItem(int part_) { return GetEquip(MemSoldierThreeEquipItem, part_); }
		public COwnItem[] GetFriendSoldierEquipItem() { return MemFriendSoldierEquipItem; }
		public COwnItem GetFriendSoldierEquipItem(int part_) { return GetEquip(MemFriendSoldierEquipItem, part_); }

		private static void SetEquip(COwnItem[] slots_, COwnItem item_, int part_)
		{
			if (part_ >= 0 && part_ < slots_.Length)
			{
				slots_[part_] = item_;
			}
		}

		private static COwnItem GetEquip(COwnItem[] slots_, int part_)
		{
			return (part_ >= 0 && part_ < slots_.Length) ? slots_[part_] : null;
		}

		#endregion

		#region 아이템 팝업

		public void ItemInfoClose()
		{
			CUI_SoldierInventory win_ = GetInvenWin();
			if (null != win_)
			{
				win_.CloseItemInfo_Right();
			}
		}

		public void EquipItemInfoClose()
		{
			CUI_SoldierInventory win_ = GetInvenWin();
			if (null != win_)
			{
				win_.CloseItemInfo_Left();
			}
		}

		public void ItemInfoCloseTwo()
		{
			ItemInfoClose();
			EquipItemInfoClose();
		}

		/// <summary>
		/// Closes what covers the item list: the item popups and the soldier and hero info.
		/// </summary>
		public void CloseWindow()
		{
			CUI_SoldierInventory win_ = GetInvenWin();
			if (null == win_)
			{
				return;
			}
			win_.CloseItemInfo_Left();
			win_.CloseItemInfo_Right();
			win_.CloseSoldierInfo();
			MyCharInfoClose();
		}

		/// <summary>
		/// A worn item of the centre was clicked: it shows in the left popup.
		/// </summary>
		public void ClickEquipItemInfo(COwnItem item_)
		{
			CUI_SoldierInventory win_ = GetInvenWin();
			if (null != win_ && null != item_)
			{
				win_.OpenItemInfo_Left(item_);
			}
		}

		/// <summary>
		/// Whether the item picked last is one the centre wears, so its popup offers to take it
		/// off.
		/// </summary>
		public bool ItmePopUpState()
		{
			COwnItem last_ = MemInvenData.GetLastPick_Item();
			CUI_SoldierInventory win_ = GetInvenWin();
			if (null == last_ || null == win_)
			{
				return false;
			}
			for (int i = 0; i < 2; ++i)
			{
				COwnItem worn_ = win_.MemCenter.GetEquipItemRender(i);
				if (null != worn_ && worn_.MemItemIndex == last_.MemItemIndex)
				{
					return true;
				}
			}
			return false;
		}

		public COwnItem GetLeftPopUpItem()
		{
			CUI_SoldierInventory win_ = GetInvenWin();
			return (null == win_) ? null : win_.MemItemEquipPopup.GetItemData();
		}

		public COwnItem GetRightPopUpItem()
		{
			CUI_SoldierInventory win_ = GetInvenWin();
			return (null == win_) ? null : win_.MemItemPopup.GetItemData();
		}

		/// <summary>
		/// The worn item of the left popup, which "take off" removes.
		/// </summary>
		public COwnItem GetUEquipItemData()
		{
			return GetLeftPopUpItem();
		}

		public void LeftItemPopUpUpDate(COwnItem item_)
		{
			CUI_SoldierInventory win_ = GetInvenWin();
			if (null != win_)
			{
				win_.LeftItemPopUpUpDate(item_);
			}
		}

		public void RightItemPopUpUpDate(COwnItem item_)
		{
			CUI_SoldierInventory win_ = GetInvenWin();
			if (null != win_)
			{
				win_.RightItemPopUpUpDate(item_);
			}
		}

		/// <summary>
		/// 1 while an equip reply is awaited, 0 when a change of the worn items is shown.
		/// </summary>
		public void SetEquipType(int type_) { MemEquipType = type_; }
		public int GetEquipTyoe() { return MemEquipType; }

		/// <summary>
		/// How gear is taken off: 1 from an item popup, 2 by swapping.
		/// </summary>
		public void SetUEquipType(int type_) { MemUEquipType = type_; }
		public int GetUEquipType() { return MemUEquipType; }

		public void SetOptionPopUp(COwnItem item_)
		{
			CUI_Inven_Popup popup_ = GetPopupWin();
			if (null != popup_)
			{
				popup_.OpenOptionPopUp(item_);
			}
		}

		/// <summary>
		/// The item as the last option reply left it, which the option popup shows after its
		/// effect.
		/// </summary>
		public void SetOptionPopUpData(COwnItem item_) { MemOptionPopUpData = item_; }
		public COwnItem GetOptionPopUpData() { return MemOptionPopUpData; }

		public void OptionPopUpEftStart(bool upgrade_)
		{
			CUI_Inven_Popup popup_ = GetPopupWin();
			if (null != popup_)
			{
				popup_.GetOptionPopUp().EftStart(upgrade_);
			}
		}

		public void SetSmeltItemData(COwnItem item_)
		{
			CUI_Inven_Popup popup_ = GetPopupWin();
			if (null != popup_)
			{
				popup_.SetDataSmeltPopup(item_);
			}
		}

		public void OpenItemSmelt()
		{
			CUI_Inven_Popup popup_ = GetPopupWin();
			if (null != popup_)
			{
				popup_.OpenSmeltPopup();
			}
		}

		public void SetDecompositionData(COwnItem item_)
		{
			CUI_Inven_Popup popup_ = GetPopupWin();
			if (null != popup_)
			{
				popup_.SetDataDecomposition(item_);
			}
		}

		public void OpenItemDecomposition()
		{
			CUI_Inven_Popup popup_ = GetPopupWin();
			if (null != popup_)
			{
				popup_.OpenDecompositionPopup();
			}
		}

		/// <summary>
		/// Failed enchants so far, plain and with a stone, which the smelt request carries.
		/// </summary>
		public void SetItemfailCount(uint count_) { MemItemfailCount = count_; }
		public uint GetItemfailCount() { return MemItemfailCount; }
		public void SetStonefailCount(uint count_) { MemStonefailCount = count_; }
		public uint GetStonefailCount() { return MemStonefailCount; }
		public void SetTakeMaterialItemCount(int count_) { MemTakeMaterialItemCount = count_; }
		public int GetTakeMaterialItemCount() { return MemTakeMaterialItemCount; }

		#endregion

		#region 새 아이템 표시

		/// <summary>
		/// A new item or soldier came in (new_) or the marks are to be shown again: the "new"
		/// marks of the menu, the field and the dungeon window follow the flag.
		/// </summary>
		public void InventoryNewHide(bool new_)
		{
			if (new_)
			{
				MemInventoryNew = true;
			}

			CUI_Controller_Right right_ = CNGUIMngr.GetInstance.GetClassAtOpen<CUI_Controller_Right>("MainBottomRightWin");
			if (null != right_)
			{
				right_.InvenNewItemActive(MemInventoryNew);
			}
			CUIFieldBackWin field_ = CNGUIMngr.GetInstance.GetClassAtOpen<CUIFieldBackWin>("FieldBackWin");
			if (null != field_)
			{
				field_.SetInvenNewHide();
			}
		}

		public bool GetInventoryNewHide()
		{
			return MemInventoryNew;
		}

		public void SetInventoryNewHide(bool new_)
		{
			MemInventoryNew = new_;
		}

		public void DungeonNewItemHide()
		{
			CUI_DungeonEnter dungeon_ = CNGUIMngr.GetInstance.GetClassAtOpen<CUI_DungeonEnter>("DungeonEnterWin");
			if (null != dungeon_)
			{
				dungeon_.InvenNewItemActive(MemInventoryNew);
			}
		}

		#endregion

		#region 캐릭터 정보 / 스킬

		public void OpenInfo()
		{
			CUI_SoldierInventory win_ = GetInvenWin();
			if (null != win_)
			{
				win_.OpenMyCharInfo();
				MemMyCharInfo = true;
			}
		}

		public void MyCharInfoClose()
		{
			CUI_SoldierInventory win_ = GetInvenWin();
			if (null != win_)
			{
				win_.CloseMyCharInfo();
			}
			MemMyCharInfo = false;
		}

		public void SetChoiceSkillData(CSkillData skill_, int index_) { SetAt(MemChoiceSkill, skill_, index_); }
		public void SetCancelChoiceSkillData(CSkillData skill_, int index_) { SetAt(MemCancelChoiceSkill, skill_, index_); }
		public void SetPs_ChoiceSkillData(CPassiveSkill skill_, int index_) { SetAt(MemPsChoiceSkill, skill_, index_); }
		public void SetPs_CancelChoiceSkillData(CPassiveSkill skill_, int index_) { SetAt(MemPsCancelChoiceSkill, skill_, index_); }

		public CSkillData GetChoiceSkillData(int index_) { return GetAt(MemChoiceSkill, index_); }
		public CPassiveSkill GetPs_ChoiceSkillData(int index_) { return GetAt(MemPsChoiceSkill, index_); }

		/// <summary>
		/// Slot numbers (1-based in the character's skill lists) of the two main and the two
		/// support skills, as the server keeps them.
		/// </summary>
		public void SetSkillone(byte slot_) { MemSkillSlot[0] = slot_; }
		public void SetSkilltwo(byte slot_) { MemSkillSlot[1] = slot_; }
		public void SetSkillthree(byte slot_) { MemSkillSlot[2] = slot_; }
		public void SetSkillfour(byte slot_) { MemSkillSlot[3] = slot_; }

		public void SetSkillCheck(int index_, UISprite check_) { SetAt(MemSkillCheck, check_, index_); }
		public UISprite GetSkillCheck(int index_) { return GetAt(MemSkillCheck, index_); }

		private static void SetAt<T>(T[] array_, T value_, int index_)
		{
			if (index_ >= 0 && index_ < array_.Length)
			{
				array_[index_] = value_;
			}
		}

		private static T GetAt<T>(T[] array_, int index_) where T : class
		{
			return (index_ >= 0 && index_ < array_.Length) ? array_[index_] : null;
		}

		private CCharacterData GetMyCharacterData()
		{
			return COtherXMLParser.GetInstance.GetCharacterData(CPlayerManager.GetInstance.MyPlayerData.MemObjectCode);
		}

		/// <summary>
		/// With no main skills chosen yet, the character's first two become the choice.
		/// </summary>
		public void NotChoiceSkill()
		{
			if (null != MemChoiceSkill[0] && null != MemChoiceSkill[1])
			{
				return;
			}
			CCharacterData char_ = GetMyCharacterData();
			if (null == char_ || null == char_.MemSkillList || char_.MemSkillList.Count < 2)
			{
				return;
			}
			for (int i = 0; i < 2; ++i)
			{
				CSkillData skill_ = COtherXMLParser.GetInstance.GetSkillData(char_.MemSkillList[i]);
				MemChoiceSkill[i] = skill_;
				MemCancelChoiceSkill[i] = skill_;
				MemSkillSlot[i] = (byte)(i + 1);
			}
		}

		public void NotPs_ChoiceSkill()
		{
			if (null != MemPsChoiceSkill[0] && null != MemPsChoiceSkill[1])
			{
				return;
			}
			CCharacterData char_ = GetMyCharacterData();
			if (null == char_ || null == char_.MemPassiveList || char_.MemPassiveList.Count < 2)
			{
				return;
			}
			for (int i = 0; i < 2; ++i)
			{
				CPassiveSkill skill_ = COtherXMLParser.GetInstance.GetPassiveSkill(char_.MemPassiveList[i]);
				MemPsChoiceSkill[i] = skill_;
				MemPsCancelChoiceSkill[i] = skill_;
				MemSkillSlot[2 + i] = (byte)(i + 1);
			}
		}

		/// <summary>
		/// Forgets every choice, as at logout.
		/// </summary>
		public void SkillClear()
		{
			for (int i = 0; i < 2; ++i)
			{
				MemChoiceSkill[i] = null;
				MemCancelChoiceSkill[i] = null;
				MemPsChoiceSkill[i] = null;
				MemPsCancelChoiceSkill[i] = null;
			}
			for (int i = 0; i < MemSkillSlot.Length; ++i)
			{
				MemSkillSlot[i] = 0;
			}
			MemCheckSkill.Clear();
		}

		/// <summary>
		/// Opens the choice popup on the main (1) or support (2) skills.
		/// </summary>
		public void SkillPopUpOpen()
		{
			MemSkillPopUpOpenType = 1;
			CNGUIMngr.GetInstance.OpenGUI(SkillPopupWinName);
		}

		public void PassiveSkillPopUpOpen()
		{
			MemSkillPopUpOpenType = 2;
			CNGUIMngr.GetInstance.OpenGUI(SkillPopupWinName);
		}

		/// <summary>
		/// The popup opened on the main skills: the two chosen ones start checked.
		/// </summary>
		public void OpenMySkillPopUp()
		{
			MemCheckSkill.Clear();
			CCharacterData char_ = GetMyCharacterData();
			if (null != char_ && null != char_.MemSkillList)
			{
				for (int i = 0; i < char_.MemSkillList.Count && i < MemSkillCheck.Length; ++i)
				{
					ushort code_ = char_.MemSkillList[i];
					if ((null != MemChoiceSkill[0] && MemChoiceSkill[0].MemSkillCode == code_)
						|| (null != MemChoiceSkill[1] && MemChoiceSkill[1].MemSkillCode == code_))
					{
						MemCheckSkill.Add((byte)i);
					}
				}
			}
			ShowSkillChecks();
		}

		public void OpenMyPs_SkillPopUp()
		{
			MemCheckSkill.Clear();
			CCharacterData char_ = GetMyCharacterData();
			if (null != char_ && null != char_.MemPassiveList)
			{
				for (int i = 0; i < char_.MemPassiveList.Count && i < MemSkillCheck.Length; ++i)
				{
					ushort code_ = char_.MemPassiveList[i];
					if ((null != MemPsChoiceSkill[0] && MemPsChoiceSkill[0].MemCode == code_)
						|| (null != MemPsChoiceSkill[1] && MemPsChoiceSkill[1].MemCode == code_))
					{
						MemCheckSkill.Add((byte)i);
					}
				}
			}
			ShowSkillChecks();
		}

		/// <summary>
		/// A check button of the popup: unchecks a checked slot, checks another while fewer than
		/// two are checked.
		/// </summary>
		public void SkillCheck(byte slot_)
		{
			ToggleSkillCheck(slot_);
		}

		public void Ps_SkillCheck(byte slot_)
		{
			ToggleSkillCheck(slot_);
		}

		private void ToggleSkillCheck(byte slot_)
		{
			if (MemCheckSkill.Contains(slot_))
			{
				MemCheckSkill.Remove(slot_);
			}
			else if (MemCheckSkill.Count < 2)
			{
				MemCheckSkill.Add(slot_);
			}
			ShowSkillChecks();
		}

		private void ShowSkillChecks()
		{
			for (int i = 0; i < MemSkillCheck.Length; ++i)
			{
				if (null != MemSkillCheck[i])
				{
					MemSkillCheck[i].gameObject.SetActive(MemCheckSkill.Contains((byte)i));
				}
			}
		}

		public int GetChoiceCount()
		{
			return MemCheckSkill.Count;
		}

		/// <summary>
		/// OK of the popup on the main skills: the two checked ones become the choice, in list
		/// order, and the server is told the new slots.
		/// </summary>
		public void SkillChoiceSetting()
		{
			CCharacterData char_ = GetMyCharacterData();
			if (null == char_ || null == char_.MemSkillList || 2 != MemCheckSkill.Count)
			{
				return;
			}
			MemCheckSkill.Sort();
			for (int i = 0; i < 2; ++i)
			{
				CSkillData skill_ = COtherXMLParser.GetInstance.GetSkillData(char_.MemSkillList[MemCheckSkill[i]]);
				MemChoiceSkill[i] = skill_;
				MemCancelChoiceSkill[i] = skill_;
				MemSkillSlot[i] = (byte)(MemCheckSkill[i] + 1);
			}
			SendSkillSlot();
			RefreshMyCharInfo();
		}

		public void Ps_SkillChoiceSetting()
		{
			CCharacterData char_ = GetMyCharacterData();
			if (null == char_ || null == char_.MemPassiveList || 2 != MemCheckSkill.Count)
			{
				return;
			}
			MemCheckSkill.Sort();
			for (int i = 0; i < 2; ++i)
			{
				CPassiveSkill skill_ = COtherXMLParser.GetInstance.GetPassiveSkill(char_.MemPassiveList[MemCheckSkill[i]]);
				MemPsChoiceSkill[i] = skill_;
				MemPsCancelChoiceSkill[i] = skill_;
				MemSkillSlot[2 + i] = (byte)(MemCheckSkill[i] + 1);
			}
			SendSkillSlot();
			RefreshMyCharInfo();
		}

		/// <summary>
		/// Cancel of the popup: the choice goes back to what was last confirmed.
		/// </summary>
		public void CancelChoiceSkill()
		{
			MemChoiceSkill[0] = MemCancelChoiceSkill[0];
			MemChoiceSkill[1] = MemCancelChoiceSkill[1];
			MemCheckSkill.Clear();
			ShowSkillChecks();
		}

		public void CancelChoicePs_Skill()
		{
			MemPsChoiceSkill[0] = MemPsCancelChoiceSkill[0];
			MemPsChoiceSkill[1] = MemPsCancelChoiceSkill[1];
			MemCheckSkill.Clear();
			ShowSkillChecks();
		}

		private void SendSkillSlot()
		{
			ServerNet.Protocol.Tcp.X2G_WD_CHANGEMYCHARSLOT_REQ pkg_ = new ServerNet.Protocol.Tcp.X2G_WD_CHANGEMYCHARSLOT_REQ();
			pkg_.Initialize();
			pkg_.charcode = (byte)CPlayerManager.GetInstance.MyPlayerData.MemObjectCode;
			pkg_.charskillslot1 = MemSkillSlot[0];
			pkg_.charskillslot2 = MemSkillSlot[1];
			pkg_.charskillslot3 = MemSkillSlot[2];
			pkg_.charskillslot4 = MemSkillSlot[3];
			AsyncSocketSampleApp.FrmClient.GetInstance.SendGamePacket<ServerNet.Protocol.Tcp.X2G_WD_CHANGEMYCHARSLOT_REQ>(PACKET.X2G_WD_CHANGEMYCHARSLOT_REQ, pkg_);
		}

		private void RefreshMyCharInfo()
		{
			CUI_SoldierInventory win_ = GetOpenInvenWin();
			if (null != win_)
			{
				win_.MyCharData();
			}
		}

		#endregion
	}
}
