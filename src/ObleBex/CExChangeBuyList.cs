/*
 * Runs the buy tab of the exchange window: it keeps the five search filters, sends market
 * searches, and shows the returned items in a scroll view 20 per page, sorted by price in either
 * direction. CGUIExChange builds it with Init and calls InitData before any results arrive,
 * because the paging code clears MemScrollItemList and needs it to exist. Search results reach
 * SetData through the manager, which sorts the full list into MemItemList and copies the current
 * page into MemScrollItemList. The scroll rows are built from that page copy. Page changes and
 * deletes redo the slice, and page numbers are reported back through the manager to the popup.
 */
using LitJson;
using ScrollList;
using System.Collections.Generic;
using UnityEngine;
namespace ObleBex
{
	public class CExChangeBuyList
	{
		//---UI---
		private CGUIExChange MemManager = null;
		/// <summary>
		/// Button that toggles the price sort; its Z rotation shows the current direction.
		/// </summary>
		private UIButton MemArryList = null;
		private GameObject MemNotListText = null;
		private UIButton MemSearchBtn = null;
		private UIScrollView2 MemScroll = null;
		private UIScrollBar MemScrollbar = null;
		/// <summary>
		/// Indexes 0 to 4 line up with CGUIExChange.CATEGORY_CLICK CharacterJob through
		/// ItemEnchant, because Init tags button i with (CATEGORY_CLICK)i.
		/// </summary>
		private UIButton[] MemCategoryBtn = new UIButton[5];
		private UILabel[] MemCategoryText = new UILabel[5];
		//---------

		private GameObject MemWin = null;
		//카테고리 분류
		//직업 분류
		private enum CHARACTER_JOB
		{
			Warrior = 1,
			Mage = 2,
			Archer = 3,
			Thief = 4,
		};

		//아이템 타입 분류
		private enum ITEM_TYPE
		{
			Armor = 6,
			Weapon = 7,
		};
		//아이템 등급 분류
		private enum ITEM_RANK
		{
			One,
			Two,
			Three,
			Four,
			Five,
			Six,
			/// <summary>
			/// 100 means no rank filter and is cast straight through by SetCategory.
			/// </summary>
			All = 100,
		};

		//아이템 옵션 분류
		private enum ITEM_OPTION
		{
			//일반,
			Nomal,
			//마법
			Magic,
			//레어
			Rare,
			//전설
			Legend,
			/// <summary>
			/// 100 means no option filter and is not shifted by SetCategory.
			/// </summary>
			All = 100,
		}

		//아이템 강화 분류
		private enum ITEM_ENCHANT
		{
			//5강
			Five = 5,
			//6강
			Six,
			//7강
			Seven,
			//8강
			Eight,
			//9강
			Nine,
			//10강 이상
			TenUp,
			/// <summary>
			/// 100 means no enchant filter and is not shifted by SetCategory.
			/// </summary>
			All = 100,
		}
		/// <summary>
		/// Current filter choice; ServerSearchData narrows each one to a byte for MarketSearch, and
		/// the values survive close and reopen through SaveData and LoadData.
		/// </summary>
		private ITEM_ENCHANT MemCategory_ItemEnchant;
		private ITEM_OPTION MemCategory_ItemOption;
		private ITEM_RANK MemCategory_ItemRank;
		private ITEM_TYPE MemCategory_ItemType;
		private CHARACTER_JOB MemCategory_Job;

		/// <summary>
		/// Z angles for the sort button: 90 for ascending and 270 for descending.
		/// </summary>
		private Vector3 MemVecASC = new Vector3(0, 0, 90);
		private Vector3 MemVecDESC = new Vector3(0, 0, 270);
		private enum MoneyArray_State
		{
			Asc = 1,
			Desc = 2,
		}
		private MoneyArray_State MemMoneyArrayState;


		/// <summary>
		/// 1-based page index into MemItemList.
		/// </summary>
		public int MemPageNumber;
		/// <summary>
		/// Item picked for a price query; CGUIExChange.SendItemData pairs the low and high price
		/// with it.
		/// </summary>
		public _stExchangeItem_Info MemTempItemData;
		/// <summary>
		/// Full sorted result list; MemScrollItemList holds only the slice for the current page.
		/// </summary>
		private List<_stExchangeItem_Info> MemItemList = null;
		private List<_stExchangeItem_Info> MemScrollItemList = null;
		/// <summary>
		/// Page size; the last-page clamp in ChangeScrollData uses a literal 20, so both have to
		/// change together.
		/// </summary>
		private int MemPageItemCountMax = 20;
		public void Init(CGUIExChange mng_, Transform win_)
		{
			MemManager= mng_;
			MemWin = win_.gameObject;
			MemNotListText = win_.Find("NotListText").gameObject;
			MemScroll = win_.Find("Scroll").GetComponent<UIScrollView2>();
			MemScrollbar = win_.Find("Scroll Bar").GetComponent<UIScrollBar>();
			
			MemSearchBtn =  win_.Find("Btn_Serch").GetComponent<UIButton>();
			for (int i = 0; i < 5; i++)
			{
				// Builds the child paths Category_Main/CT_01 through CT_05.
				MemCategoryBtn[i] = win_.Find("Category_Main/CT_0" + (i + 1).ToString()).GetComponent<UIButton>();
				MemCategoryText[i] = win_.Find("Category_Main/CT_0" + (i + 1).ToString() + "/Button_Text/Label").GetComponent<UILabel>();
				UIEventListener.Get(MemCategoryBtn[i].gameObject).onClick = MemManager.ClickEventCategory;
				// The manager reads this parameter back as an int, so the index sets which popup
				// data it asks for.
				UIEventListener.Get(MemCategoryBtn[i].gameObject).parameter = (CGUIExChange.CATEGORY_CLICK)i;
			}

			MemArryList = win_.Find("Category_Back/Button").GetComponent<UIButton>();
			UIEventListener.Get(MemArryList.gameObject).onClick = MoneyArrayClick;

			UIEventListener.Get(MemSearchBtn.gameObject).onClick = ClickEventSearch;
		}


		/// <summary>
		/// Writes the filters into CPlayerManager; CGUIExChange.Close calls it before Relese.
		/// </summary>
		public void SaveData()
		{
			CPlayerManager.GetInstance.ExchangeJob = (int)MemCategory_Job;
			CPlayerManager.GetInstance.ExchangeType = (int)MemCategory_ItemType;
			CPlayerManager.GetInstance.ExchangeRank = (int)MemCategory_ItemRank;
			CPlayerManager.GetInstance.ExchangeOption = (int)MemCategory_ItemOption;
			CPlayerManager.GetInstance.ExchangeEnchant = (int)MemCategory_ItemEnchant;
		}

		/// <summary>
		/// Restores the filters saved by SaveData; the ints are cast back without checking.
		/// </summary>
		public void LoadData()
		{
			MemCategory_Job = (CHARACTER_JOB)CPlayerManager.GetInstance.ExchangeJob;
			MemCategory_ItemType = (ITEM_TYPE)CPlayerManager.GetInstance.ExchangeType;
			MemCategory_ItemRank = (ITEM_RANK)CPlayerManager.GetInstance.ExchangeRank;
			MemCategory_ItemOption = (ITEM_OPTION)CPlayerManager.GetInstance.ExchangeOption;
			MemCategory_ItemEnchant = (ITEM_ENCHANT)CPlayerManager.GetInstance.ExchangeEnchant;
		}


		/// <summary>
		/// Keeps the item for the later price reply and asks the server for a market price.
		/// </summary>
		public void SaveItemData(_stExchangeItem_Info item_)
		{
			MemTempItemData = item_;
			CBaseItem XmlItem = COtherXMLParser.GetInstance.GetItemData((int)item_.itemcode_);
			CEquipItem EquipItem = XmlItem as CEquipItem;
			// Only equipment items get a price request.
			if (EquipItem == null)
				return;
			
			// The job code is stored as text and parsed with byte.Parse, so text that is not a
			// number throws here.
			AsyncSocketSampleApp.FrmClient.GetInstance.MarketItemPrice((byte)XmlItem.MemItemCode, byte.Parse(XmlItem.MemJobCode), MemTempItemData.grade, (byte)EquipItem.MemEquipStats.MemGrade, MemTempItemData.enchant);

		}

		//카테고리 정보 받기
		public string GetCategoryName(int num_)
		{
			return MemCategoryText[num_].text;
		}

		public GameObject GetDropBoxVec(int num_)
		{
			return MemCategoryBtn[num_].gameObject;
		}

		/// <summary>
		/// Number of dropdown entries per category: 4 jobs, 2 item types, 7 ranks (six grades plus
		/// All), 5 options (four plus All), 7 enchants (+5 to +10-and-up plus All).
		/// </summary>
		public int GetDropBoxCount(int num_)
		{
			switch (num_)
			{
			case 0:
				return 4;
			case 1:
				return 2;
			case 2:
				return 7;
			case 3:
				return 5;
			case 4:
				return 7;
			default:
				return 0;
			}
		}

		public void ReceiveDropData(int category_, string name_)
		{
			MemCategoryText[category_].text = name_;
		}

		public void ActiveOnOff(bool state_)
		{
			MemWin.SetActive(state_);
		}

		public void InitCategory()
		{
			MemManager.SetCategoryData();
		}

		/// <summary>
		/// Resets to descending, page 1 and the empty-list text, and creates MemScrollItemList,
		/// which Relese set to null.
		/// </summary>
		public void InitData()
		{
			MemMoneyArrayState = MoneyArray_State.Desc;
			SetMoneyRotation();
			MemScrollItemList = new List<_stExchangeItem_Info>();
			MemNotListText.SetActive(true);
			MemPageNumber = 1;
		}

		/// <summary>
		/// Drops both lists, so InitData must run again before new data is shown.
		/// </summary>
		public void Relese()
		{
			MemScroll.RemoveAll();

			if (MemItemList != null)
				MemItemList.Clear();
			if (MemScrollItemList != null)
				MemScrollItemList.Clear();
			MemScrollItemList = null;
			MemItemList = null;
		}

		//카테고리 설정
		public void SetCategory(CGUIExChange.CATEGORY_CLICK category_, int drop_)
		{
			switch(category_)
			{
			case CGUIExChange.CATEGORY_CLICK.CharacterJob:
				MemCategory_Job = (CHARACTER_JOB)drop_;
				break;
			case CGUIExChange.CATEGORY_CLICK.ItemType:
				MemCategory_ItemType = (ITEM_TYPE)drop_;
				break;
			case CGUIExChange.CATEGORY_CLICK.ItemRank:
				MemCategory_ItemRank = (ITEM_RANK)drop_;
				break;
			case CGUIExChange.CATEGORY_CLICK.ItemOption:
				// The dropdown index is 1-based and the enum starts at 0, so drop 1 becomes Nomal
				// (0).
				if (drop_ != 100)
				{
					drop_ = drop_ - 1;
				}
				MemCategory_ItemOption = (ITEM_OPTION)drop_;
				break;
			case CGUIExChange.CATEGORY_CLICK.ItemEnchant:
				// Drop 1 becomes Five (5) and drop 6 becomes TenUp (10).
				if (drop_ != 100)
				{
					drop_ = drop_ + 4;
				}
				MemCategory_ItemEnchant = (ITEM_ENCHANT)drop_;
				break;
			}
		}

		//구매 데이터 받기
		public void SetData(List<_stExchangeItem_Info> list_)
		{
			// New results always start on page 1 with the descending arrow.
			MemMoneyArrayState = MoneyArray_State.Desc;
			MemPageNumber = 1;

			MemItemList = list_;

			SetMoneyRotation();
			// First display uses the plain Sort_BuyList order, not the price toggle.
			SetChangeArray();
		}

		//가격 배열 바꾸기
		private void SetMoneyChangeArray()
		{
			// Passes the toggle state to Sort_BuyMoneyList as 1 for ascending or 2 for descending.
			int compareNum = 0;
			switch (MemMoneyArrayState)
			{
			case MoneyArray_State.Asc:
				compareNum = (int)MoneyArray_State.Asc;
				break;
			case MoneyArray_State.Desc:
				compareNum = (int)MoneyArray_State.Desc;
				break;
			}

			// With no results, clears the rows and shows the empty text without sending a page
			// update.
			if (MemItemList == null || MemItemList.Count < 1)
			{
				MemScroll.RemoveAll();
				NotListTextOnOff(true);
				return;
			}

			// Sorts the whole list and then shows the current page again, so the page stays the
			// same when the direction flips.
			MemItemList.Sort(new Sort_BuyMoneyList(compareNum));
			NotListTextOnOff(false);

			ChangeScrollData();
			SetScrollData();
		}

		//가격배열 다시짜기
		private void SetChangeArray()
		{
			// Fixed argument 2 for Sort_BuyList.
			int compareNum = 2;

			if (MemItemList == null || MemItemList.Count < 1)
			{
				MemScroll.RemoveAll();
				NotListTextOnOff(true);
				// Tells the popup 0 of 0 pages when there is nothing to show.
				MemManager.SendPageNumber(0, 0);
				return;
			}
			MemItemList.Sort(new Sort_BuyList(compareNum));
			NotListTextOnOff(false);
			ChangeScrollData();
			SetScrollData();
		}

		private void ChangeScrollData()
		{
			MemScrollItemList.Clear();

			// Copies indexes (page-1)*20 up to page*20-1; for page 3 that is 40 to 59, stopping
			// early at the list end.
			for (int i = (MemPageNumber - 1) * MemPageItemCountMax; i < MemPageNumber * MemPageItemCountMax; i++)
			{
				if (i >= MemItemList.Count)
					break;

				MemScrollItemList.Add(MemItemList[i]);
			}

			// An empty slice from a non-empty list means the page is past the end, so it moves to
			// the last page and slices again; 45 items give 45/20 = 2 plus 1 for the remainder,
			// which is page 3.
			if (MemScrollItemList.Count == 0)
			{
				if (MemItemList.Count == 0)
					return;
				else
				{
					int k = MemItemList.Count / 20;
					if (MemItemList.Count % 20 != 0)
						k++;
					MemPageNumber = k;
					ChangeScrollData();
				}
			}

		}

		private void SetScrollData()
		{
			MemScroll.RemoveAll();

			int MemScrollItemCount_ = MemScrollItemList.Count;

			if (MemScrollItemCount_ > 0)
			{
				NotListTextOnOff(false);
			}
			else
			{
				NotListTextOnOff(true);
			}

			// The scroll view calls back for each row index, and each row prefab gets this list
			// and its item from the page slice.
			MemScroll.Init(MemScrollItemCount_, delegate(UIListItem item, int index)
			{
				var prefab = item.Target.GetComponent<CExChangeBuyPrefab>();
				prefab.Init(this, MemScrollItemList[index]);
			});
			// Rebuilding the rows also scrolls back to the top and sends the page label again.
			MemScroll.SetDragAmount(0f, 0f, false);
			MemManager.SendPageNumber(MemPageNumber, GetItemPageCount());

			MemScrollbar.value = 0;

		}

		/// <summary>
		/// Rounds up: 40 items give 2 pages and 41 give 3; with no list it reports 1.
		/// </summary>
		public int GetItemPageCount()
		{
			if (MemItemList != null)
			{
				if ((MemItemList.Count % MemPageItemCountMax) == 0)
					return (MemItemList.Count / MemPageItemCountMax);
				else
					return (MemItemList.Count / MemPageItemCountMax) + 1;
			}
			return 1;
		}

		public void RecievePageNumber(int change_)
		{
			if (MemItemList == null)
				return;

			// 1 moves to the previous page and 2 to the next; any other code keeps the page and
			// only refreshes it.
			switch (change_)
			{
			case 1:
				if ((MemPageNumber - 1) < 1)
					return;
				MemPageNumber = MemPageNumber - 1;
				break;
			case 2:
				// With 45 items on page 2, 45/20 = 2 is not less than 2, so the page moves to 3.
				if ((MemItemList.Count / MemPageItemCountMax) < MemPageNumber)
					return;
				MemPageNumber = MemPageNumber + 1;
				break;
			}
			MemManager.SendPageNumber(MemPageNumber, (MemItemList.Count / MemPageItemCountMax) + 1);


			// If the new page has more rows than before, the scroll view is rebuilt; otherwise the
			// existing rows are bound again with the new count.
			int originNum = MemScrollItemList.Count;
			ChangeScrollData();
			int compareNum = MemScrollItemList.Count;
			if (originNum < compareNum)
			{
				SetScrollData();
			}
			else
			{
				MemScroll.ReSelectData(MemScrollItemList.Count);
			}
		}

		/// <summary>
		/// Runs the same search as the button, sound included; CGUIExChange.Open calls it after
		/// LoadData.
		/// </summary>
		public void FirstSearch()
		{
			ClickEventSearch(null, null);
		}
		private void ClickEventSearch(GameObject obj_, object para_)
		{
			ServerSearchData();
			CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0007");
		}

		public void DeleteListData(uint exchangepk_)
		{

			int deleteCount_ = 0;
			// Finds the first entry with this exchangepk_, removes it at that index, and redraws
			// the current page.
			for (int i = 0; i < MemItemList.Count; i ++)
			{
				if (exchangepk_ == MemItemList[i].exchangepk_)
				{
					deleteCount_ = i;
					break;
				}
			}
			MemItemList.RemoveAt(deleteCount_);
			ChangeScrollData();
			SetScrollData();
		}


		private void ServerSearchData()
		{
			// Resets the manager's result buffer first, because ReceiveSearchData appends to it.
			MemManager.InitSearchCount();
			AsyncSocketSampleApp.FrmClient.GetInstance.MarketSearch((uint)MemCategory_Job, (byte)MemCategory_ItemType, (byte)MemCategory_ItemRank, (byte)MemCategory_ItemOption, (byte)MemCategory_ItemEnchant);
			// The loading indicator stays up until CGUIExChange.ReceiveData closes it.
			CNGUIMngr.GetInstance.OpenSmallLoad();
		}

		//MoneyArray//
		private void SetMoneyRotation()
		{
			switch (MemMoneyArrayState)
			{
			case MoneyArray_State.Asc:
				MemArryList.transform.eulerAngles = MemVecASC;
				break;
			case MoneyArray_State.Desc:
				MemArryList.transform.eulerAngles = MemVecDESC;
				break;
			}
		}

		/// <summary>
		/// Flips the direction, turns the arrow, and re-sorts the list that is already loaded
		/// without asking the server.
		/// </summary>
		private void MoneyArrayClick(GameObject obj_, object para_)
		{
			switch (MemMoneyArrayState)
			{
			case MoneyArray_State.Asc:
				MemMoneyArrayState = MoneyArray_State.Desc;
				break;
			case MoneyArray_State.Desc:
				MemMoneyArrayState = MoneyArray_State.Asc;
				break;
			}
			SetMoneyRotation();
			SetMoneyChangeArray();
		}

		//선택한 아이템 데이터 보내기
		public void SendBuyItemData(_stExchangeItem_Info item_, uint low_, uint high_)
		{
			// Passes the chosen item to the popup through the manager.
			MemManager.RecieveClickBuyItem(item_, low_, high_);
		}


		private void NotListTextOnOff(bool state_)
		{
			MemNotListText.SetActive(state_);
		}

	};



}
