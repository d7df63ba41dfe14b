using System.Collections.Generic;
using UnityEngine;
using ScrollList;

namespace ObleBex
{
	/// <summary>
	/// What the inventory window draws: the soldier list on the left and the item list on the
	/// right (three per row, the last row holding the extend button), the slot buttons of the
	/// battle team, the check marks of a multi-sale, and the model of the hero or soldier shown in
	/// the centre. CGUIInventoryMngr decides what the lists hold; this class shows them.
	/// </summary>
	public class CGUIInventoryRender
	{
		/// <summary>
		/// ON asks for the centre model to be (re)loaded, LOAD means it is shown.
		/// </summary>
		public enum eCharacterLoadState
		{
			NONE = 0,
			ON,
			LOAD,
		}

		private const int SlotPerRow = 3;

		private static CGUIInventoryRender Instance;

		// 아이템 / 용병 스크롤
		private UIGrid MemItemGrid;
		private UIScrollView2 MemItemScroll;
		private UIGrid MemSoldierGrid;
		private UIScrollView2 MemSoldierScroll;
		private int MemItemRowCount = 0;
		private int MemSoldierRowCount = 0;
		private int MemUseItemCount = 0;

		/// <summary>
		/// The items in the order the right list shows them.
		/// </summary>
		public List<COwnItem> InvenItemList = new List<COwnItem>();

		/// <summary>
		/// The soldiers in the order the left list shows them.
		/// </summary>
		public List<CSoldierDataBase> InvenSoldierList = new List<CSoldierDataBase>();

		/// <summary>
		/// Multi-sale check marks by item index and by soldier pk.
		/// </summary>
		public Dictionary<uint, bool> MemCheckItem = new Dictionary<uint, bool>();
		public Dictionary<uint, bool> MemCheckSoldier = new Dictionary<uint, bool>();

		private UIButton[] MemSoldierSlot = new UIButton[CGUIInventoryMngr.MaxParticipateSoldier];

		// 가운데 모델
		public GameObject MemInvenModel = null;
		public GameObject MemModelPosition = null;
		/// <summary>
		/// True while a model is in place; false asks InvenCharacterUpDate to load one.
		/// </summary>
		public bool MemInvenModelState = false;
		public eCharacterLoadState MemInvenCharLoadState { get; set; }

		public static CGUIInventoryRender GetInstance
		{
			get
			{
				if (null == Instance)
				{
					Instance = new CGUIInventoryRender();
				}
				return Instance;
			}
		}

		/// <summary>
		/// Forgets the lists, marks and model, as at logout.
		/// </summary>
		public void Init()
		{
			InvenModelDestroy();
			MemInvenCharLoadState = eCharacterLoadState.NONE;
			InvenItemList.Clear();
			InvenSoldierList.Clear();
			MemCheckItem.Clear();
			MemCheckSoldier.Clear();
			MemUseItemCount = 0;
		}

		#region 스크롤

		public void SetItemCount(int count_)
		{
			MemItemRowCount = count_;
		}

		public int GetItmeCount()
		{
			return MemItemRowCount;
		}

		public void SetSoldierCount(int count_)
		{
			MemSoldierRowCount = count_;
		}

		public int GetSoldierCount()
		{
			return MemSoldierRowCount;
		}

		/// <summary>
		/// The bag size when the window opened or was last re-sorted, to tell whether it changed
		/// while a popup covered the list.
		/// </summary>
		public void SetUseItemCount(int count_)
		{
			MemUseItemCount = count_;
		}

		public int GetUseItemCount()
		{
			return MemUseItemCount;
		}

		public void SetItemScroll(UIGrid grid_, UIScrollView2 scroll_)
		{
			MemItemGrid = grid_;
			MemItemScroll = scroll_;
			RefreshItemScroll(true);
		}

		public void SetSoldierScroll(UIGrid grid_, UIScrollView2 scroll_)
		{
			MemSoldierGrid = grid_;
			MemSoldierScroll = scroll_;
			RefreshSoldierScroll(true);
		}

		public UIScrollView2 GetItemScrollview()
		{
			return MemItemScroll;
		}

		public UIScrollView2 GetSoldierScroll()
		{
			return MemSoldierScroll;
		}

		/// <summary>
		/// Rebinds the rows of the item list, from the top when reset_ is set, else where the
		/// list stands.
		/// </summary>
		public void RefreshItemScroll(bool reset_)
		{
			if (null == MemItemScroll)
			{
				return;
			}

			if (reset_)
			{
				MemItemScroll.RemoveAll();
				MemItemScroll.Init(MemItemRowCount, delegate(UIListItem item_, int index_)
				{
					BindItemRow(item_, index_);
				});
				if (null != MemItemGrid)
				{
					MemItemGrid.Reposition();
				}
				MemItemScroll.ResetPosition();
			}
			else
			{
				MemItemScroll.ReSelectDataSavePos(MemItemRowCount);
			}
		}

		public void RefreshSoldierScroll(bool reset_)
		{
			if (null == MemSoldierScroll)
			{
				return;
			}

			if (reset_)
			{
				MemSoldierScroll.RemoveAll();
				MemSoldierScroll.Init(MemSoldierRowCount, delegate(UIListItem item_, int index_)
				{
					BindSoldierRow(item_, index_);
				});
				if (null != MemSoldierGrid)
				{
					MemSoldierGrid.Reposition();
				}
				MemSoldierScroll.ResetPosition();
			}
			else
			{
				MemSoldierScroll.ReSelectDataSavePos(MemSoldierRowCount);
			}
		}

		private void BindItemRow(UIListItem item_, int index_)
		{
			CInven_Item_bar bar_ = item_.Target.GetComponent<CInven_Item_bar>();
			if (null == bar_)
			{
				return;
			}

			uint jobcode_ = GetShownJobCode();
			bool unlock_ = (index_ == MemItemRowCount - 1);
			for (int i = 0; i < SlotPerRow; ++i)
			{
				int at_ = index_ * SlotPerRow + i;
				COwnItem data_ = (at_ < InvenItemList.Count) ? InvenItemList[at_] : null;
				bar_.SetData(i, data_, 0, ItemBtn, MemCheckItem, unlock_, jobcode_);
			}
		}

		private void BindSoldierRow(UIListItem item_, int index_)
		{
			CInven_Slodier_bar bar_ = item_.Target.GetComponent<CInven_Slodier_bar>();
			if (null == bar_)
			{
				return;
			}

			bool unlock_ = (index_ == MemSoldierRowCount - 1);
			for (int i = 0; i < SlotPerRow; ++i)
			{
				int at_ = index_ * SlotPerRow + i;
				CSoldierDataBase data_ = (at_ < InvenSoldierList.Count) ? InvenSoldierList[at_] : null;
				bar_.SetData(i, data_, MemCheckSoldier, unlock_);
			}
		}

		/// <summary>
		/// The job the lock marks of the item list compare with: the soldier's in the centre, or
		/// the hero's.
		/// </summary>
		private uint GetShownJobCode()
		{
			CSoldierDataBase soldier_ = CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad();
			if (null != soldier_ && null != soldier_.mercenaryBase_)
			{
				return soldier_.mercenaryBase_.MemJobCode;
			}
			return CPlayerManager.GetInstance.MyPlayerData.MemObjectCode;
		}

		#endregion

		#region 버튼

		public void ItemBtn(GameObject ptr_, object obj_)
		{
			CGUIInventoryMngr.GetInstance.ClickItem(obj_ as COwnItem);
		}

		public void SoldierBtn(GameObject ptr_, object obj_)
		{
			CGUIInventoryMngr.GetInstance.ClickSoldier(obj_ as CSoldierDataBase);
		}

		/// <summary>
		/// The extend button of the item list: asks the server for more bag places, paid in cash;
		/// the reply sets the new capacity and rows.
		/// </summary>
		public void ItemScrollExtendBtn(GameObject ptr_, object obj_)
		{
			ServerNet.Protocol.Tcp.X2G_IT_INCREASEITEMINVEN_REQ pkg_ = new ServerNet.Protocol.Tcp.X2G_IT_INCREASEITEMINVEN_REQ();
			pkg_.Initialize();
			AsyncSocketSampleApp.FrmClient.GetInstance.SendGamePacket<ServerNet.Protocol.Tcp.X2G_IT_INCREASEITEMINVEN_REQ>(PACKET.X2G_IT_INCREASEITEMINVEN_REQ, pkg_);
			CNGUIMngr.GetInstance.OpenSmallLoad();
		}

		/// <summary>
		/// The same for the soldier list.
		/// </summary>
		public void SoldierScrollExtendBtn(GameObject ptr_, object obj_)
		{
			ServerNet.Protocol.Tcp.X2G_IT_INCREASECARDINVEN_REQ pkg_ = new ServerNet.Protocol.Tcp.X2G_IT_INCREASECARDINVEN_REQ();
			pkg_.Initialize();
			AsyncSocketSampleApp.FrmClient.GetInstance.SendGamePacket<ServerNet.Protocol.Tcp.X2G_IT_INCREASECARDINVEN_REQ>(PACKET.X2G_IT_INCREASECARDINVEN_REQ, pkg_);
			CNGUIMngr.GetInstance.OpenSmallLoad();
		}

		public void SetSoldierSlot(int index_, UIButton button_)
		{
			if (index_ >= 0 && index_ < MemSoldierSlot.Length)
			{
				MemSoldierSlot[index_] = button_;
			}
		}

		public UIButton GetSoldierSlot(int index_)
		{
			if (index_ >= 0 && index_ < MemSoldierSlot.Length)
			{
				return MemSoldierSlot[index_];
			}
			return null;
		}

		/// <summary>
		/// The target the tutorial points at: 1 a soldier of the soldier list (its soldier steps), 2
		/// the team's first slot, 3 the first armour and 4 the first weapon of the item list (its
		/// equip steps, each followed by the item popup's equip button). Null when there is none.
		/// </summary>
		public GameObject GetTutorialBtn(int type_)
		{
			if (2 == type_)
			{
				return null == MemSoldierSlot[0] ? null : MemSoldierSlot[0].gameObject;
			}
			if (1 == type_)
			{
				if (null == MemSoldierScroll || null == MemSoldierScroll.List)
				{
					return null;
				}
				foreach (UIListItem row_ in MemSoldierScroll.List)
				{
					CInven_Slodier_bar bar_ = row_.Target.GetComponent<CInven_Slodier_bar>();
					GameObject target_ = (null == bar_) ? null : bar_.GetTutorialBtn();
					if (null != target_)
					{
						return target_;
					}
				}
				return null;
			}

			if (null == MemItemScroll || null == MemItemScroll.List)
			{
				return null;
			}
			foreach (UIListItem row_ in MemItemScroll.List)
			{
				CInven_Item_bar bar_ = row_.Target.GetComponent<CInven_Item_bar>();
				if (null == bar_)
				{
					continue;
				}
				GameObject target_ = null;
				switch (type_)
				{
					case 3: target_ = bar_.FindFristArmor(); break;
					case 4: target_ = bar_.FindFristWeapon(); break;
				}
				if (null != target_)
				{
					return target_;
				}
			}
			return null;
		}

		#endregion

		#region 가운데 정보 / 모델

		/// <summary>
		/// Fills the centre panel with the shown soldier, or the hero when none is: name, level,
		/// experience, attribute, rank and job. A model already in place is shown again.
		/// </summary>
		public void ModelInfo()
		{
			CUI_SoldierInventory win_ = CGUIInventoryMngr.GetInstance.GetInvenWin();
			if (null != MemInvenModel)
			{
				MemInvenModel.SetActive(true);
			}
			if (null == win_ || null == win_.MemCenter || null == win_.MemCenter.GetName())
			{
				return;
			}

			CUI_Inven_Center center_ = win_.MemCenter;
			CSoldierDataBase soldier_ = CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad();
			float exp_ = 0f;

			if (null == soldier_)
			{
				CMyCharacter my_ = CPlayerManager.GetInstance.MyPlayerData;
				CCharacterData charData_ = COtherXMLParser.GetInstance.GetCharacterData(my_.MemObjectCode);

				center_.GetName().text = my_.MemNickName;
				center_.GetLevel().text = "Lv." + my_.GetLevel();

				CExpData now_ = COtherXMLParser.GetInstance.GetExpData(my_.GetLevel());
				CExpData next_ = COtherXMLParser.GetInstance.GetExpData(my_.GetLevel() + 1);
				if (null != now_ && null != next_ && next_.MemCharacterExp > now_.MemCharacterExp)
				{
					exp_ = (float)(my_.GetExp() - now_.MemCharacterExp) / (float)(next_.MemCharacterExp - now_.MemCharacterExp);
				}
				else if (null == next_)
				{
					exp_ = 1f;
				}

				if (null != charData_)
				{
					center_.GetMark().sellectIconNum = (int)charData_.MemAttribute - 1;
				}
				center_.GetJob().sellectIconNum = my_.MemObjectCode - 1;
				center_.GetRank().gameObject.SetActive(false);
				center_.GetLv30().SetActive(false);
				center_.GetLvMax().gameObject.SetActive(null == next_);
			}
			else
			{
				CMercenaryBase base_ = soldier_.mercenaryBase_;
				string name_ = (null == base_) ? string.Empty : base_.MemName;
				center_.GetName().text = (0 == soldier_.enchant_) ? name_ : name_ + " +" + soldier_.enchant_;
				center_.GetLevel().text = "Lv." + soldier_.level;

				CExpData now_ = COtherXMLParser.GetInstance.GetExpData(soldier_.level);
				CExpData next_ = COtherXMLParser.GetInstance.GetExpData(soldier_.level + 1);
				if (null != base_ && null != now_ && null != next_)
				{
					ulong from_ = now_.GetMercenaryExp(base_.MemRank);
					ulong to_ = next_.GetMercenaryExp(base_.MemRank);
					if (to_ > from_)
					{
						exp_ = ((float)soldier_.exp - from_) / (float)(to_ - from_);
					}
				}
				else if (null == next_)
				{
					exp_ = 1f;
				}

				if (null != base_)
				{
					center_.GetMark().sellectIconNum = (int)base_.MemAttribute - 1;
					center_.GetJob().sellectIconNum = (int)base_.MemJobCode - 1;
					center_.GetRank().gameObject.SetActive(true);
					center_.SetUIRankData((int)base_.MemRank);
				}
				center_.GetLv30().SetActive(soldier_.level >= 30);
				center_.GetLvMax().gameObject.SetActive(null == next_);
			}

			exp_ = Mathf.Clamp01(exp_);
			center_.GetExp().fillAmount = exp_;
			center_.GetExpText().text = Mathf.Floor(exp_ * 100f).ToString("F0") + "%";
		}

		/// <summary>
		/// Drops the centre model and asks for it again, as after the hero changed job or gear.
		/// </summary>
		public void LoadModel()
		{
			InvenModelDestroy();
			MemInvenCharLoadState = eCharacterLoadState.ON;
			ModelInfo();
		}

		/// <summary>
		/// Called every frame by the inventory window: plays the smelt popup's enchant result and
		/// durability bar, runs the dismantle popup's wait before its request; while a model is
		/// asked for, polls the loader (hero by job and worn weapon and armour, soldier by code) and
		/// places it once its assets are in.
		/// </summary>
		public void InvenCharacterUpDate()
		{
			CUI_Inven_Popup popups_ = CNGUIMngr.GetInstance.GetClassAtOpen<CUI_Inven_Popup>(CPopupManager.INVEN_POPUPS_WIN);
			if (null != popups_)
			{
				if (popups_.GetSmeltPopup().MemEffetPlay)
				{
					popups_.GetSmeltPopup().PlayEnchantEffet();
				}
				popups_.GetSmeltPopup().DurabilityBarMove();
				if (popups_.GetItemDecPopup().MemUpdate)
				{
					popups_.GetItemDecPopup().WaitEfc();
				}
			}

			if (MemInvenCharLoadState != eCharacterLoadState.ON || MemInvenModelState)
			{
				return;
			}

			GameObject model_ = null;
			CSoldierDataBase soldier_ = CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad();
			if (null == soldier_)
			{
				int job_ = CPlayerManager.GetInstance.MyPlayerData.MemObjectCode;
				string weapon_ = string.Empty;
				string armor_ = string.Empty;
				CInventoryManager.GetInstance.GetHeroWear(out weapon_, out armor_);

				if (CLoadCharacterManager.GetInstace.UserCharacterLoad(job_, armor_, weapon_, eWorldType.LIST) < 1.0f)
				{
					return;
				}
				model_ = CLoadCharacterManager.GetInstace.GetUserCharacter(job_, armor_, weapon_, eWorldType.LIST);
				if (null != model_)
				{
					CLoadCharacterManager.GetInstace.ChangeCharacter(job_, model_, armor_, weapon_);
				}
			}
			else
			{
				if (CLoadCharacterManager.GetInstace.AnotherCharacterLoad(soldier_.code_, eWorldType.LIST) < 1.0f)
				{
					return;
				}
				model_ = CLoadCharacterManager.GetInstace.GetAnotherCharacter(soldier_.code_, eWorldType.LIST);
			}

			if (null == model_)
			{
				return;
			}

			InvenModelDestroy();
			CharacterLoadOn(model_, soldier_);
			MemInvenCharLoadState = eCharacterLoadState.LOAD;
			MemInvenModelState = true;

			CGUIInventoryMngr.GetInstance.MemItemEquipError = false;
			CNGUIMngr.GetInstance.CloseSmallLoad();
		}

		private void CharacterLoadOn(GameObject model_, CSoldierDataBase soldier_)
		{
			MemInvenModel = model_;
			if (null != MemModelPosition)
			{
				MemInvenModel.transform.parent = MemModelPosition.transform;
				MemInvenModel.transform.position = MemModelPosition.transform.position;
			}
			MemInvenModel.transform.localRotation = new Quaternion(0, 180, 0, 0);

			AnimationSupport animation_ = MemInvenModel.GetComponent<AnimationSupport>();
			CMercenaryBase base_ = (null == soldier_) ? null : soldier_.mercenaryBase_;
			if (null == base_)
			{
				MemInvenModel.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
				if (null != animation_)
				{
					animation_.SetWaitTwoPlay();
				}
			}
			else
			{
				MemInvenModel.transform.localScale = new Vector3(base_.MemTownScale, base_.MemTownScale, base_.MemTownScale);
				if (null != MemModelPosition)
				{
					MemInvenModel.transform.position = new Vector3(MemModelPosition.transform.position.x,
						MemModelPosition.transform.position.y + base_.MemInvenHeight,
						MemModelPosition.transform.position.z);
				}
				if (null != animation_)
				{
					animation_.SetWaitOnePlay();
				}
			}

			foreach (Transform child_ in MemInvenModel.GetComponentsInChildren<Transform>(true))
			{
				child_.gameObject.layer = (int)LAYER.DEFUALT;
			}
		}

		/// <summary>
		/// Removes the centre model; with the load state still ON it is loaded again.
		/// </summary>
		public void InvenModelDestroy()
		{
			if (null != MemInvenModel)
			{
				GameObject.Destroy(MemInvenModel);
				MemInvenModel = null;
			}
			MemInvenModelState = false;
		}

		#endregion
	}
}
