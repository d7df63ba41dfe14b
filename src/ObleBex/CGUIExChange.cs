/*
 * Controls the exchange window, which switches between a buy-list panel and a my-register panel
 * and shares one popup manager for dropdowns, prices and paging. MemTabState picks the visible tab
 * and also decides where each server list passed to ReceiveData goes. On Open it is set to
 * DataUpdate, so the next list only updates the "new" badge before the buy tab takes over. During
 * a search it routes results to the buy list, on the register tab it routes them to register data,
 * and after Close it is CloseUpdate, which ignores them. Search results arrive in pages and are
 * collected in MemSearchList until all are in. Child panels call back here to reach the popup, so
 * the popup must be set up in Init before the panels.
 */
using ScrollList;
using System.Collections.Generic;
using UnityEngine;
namespace ObleBex
{
	public class CGUIExChange : INGUIWin
	{
		//UI
		private CExChangeBuyList MemBuyList = null;
		private CExChangeMyRegister MemMyRegister = null;
		private CGUIExChange_Popup MemPopUpManager;

		/// <summary>
		/// Background sprites for the window.
		/// </summary>
		UISprite[] MemResolution = new UISprite[2];

		//Tab
		private TabGroup[] MemTabGroup = null;
		/// <summary>
		/// Values 0 and 1 are also indexes into MemTabGroup; DataUpdate and CloseUpdate are not
		/// tabs but modes for routing data.
		/// </summary>
		private TAB_STATE MemTabState = TAB_STATE.BuyList;
		/// <summary>
		/// Colour channels divided by 255 to fit Unity's 0 to 1 range.
		/// </summary>
		private Color MemTabColorOn = new Color(255f / 255f, 226f / 255f, 165f / 255f);
		private Color MemTabColorOff = new Color(126f / 255f, 102f / 255f, 74f / 255f);

		//Category
		private ARRAY_CATEGORY MemArrayState = new ARRAY_CATEGORY();
		private GameObject[] MemArrayBtn = null;
		
		//Click_Category
		public enum CATEGORY_CLICK
		{
			CharacterJob,
			ItemType,
			ItemRank,
			ItemOption,
			ItemEnchant,
			MySaleState,
			MyInvenItem,
		};

		public enum ARRAY_CLICK
		{
			CharacterJob,
			ItemType,
			ItemRank,
			ItemOption,
			ItemEnchant,
			MySaleState,
			MyInvenItem,
			SaleMoney,
		}

		//Category_Manager
		public enum ARRAY_STATE
		{
			Asc,
			Desc
		};

		public struct ARRAY_CATEGORY
		{
			public ARRAY_STATE[] Category;
		}

		//SearchCount//
		private int SearchTotalCount = 0;
		private int SearchNowCount = 0;
		private List<_stExchangeItem_Info> MemSearchList =  null;

		private enum TAB_STATE
		{
			BuyList,
			MyRegister,
			DataUpdate,
			CloseUpdate,
		}

		private struct TabGroup
		{
			public UIToggle Tab_Toggle;
			public UIButton Tab_Btn;
			public GameObject Label;
			public GameObject Gra;
			public GameObject New;
			public UILabel NewText;
		};
		//BeforeLoad//
		public override bool BeforeLoading()
		{
			return true;
		}


		//Init//
		public override void Init()
		{
			base.Init();

			MemPopUpManager = CNGUIMngr.GetInstance.MemGUIList["ExChange_PopupWin"] as CGUIExChange_Popup;
			MemPopUpManager.Setmanager(this);

			MemArrayState = new ARRAY_CATEGORY();
			// Eight entries, one for each ARRAY_CLICK value.
			MemArrayState.Category = new ARRAY_STATE[8];
			MemTabGroup = new TabGroup[2];

			MemBuyList = new CExChangeBuyList();
			MemMyRegister = new CExChangeMyRegister();
			
			// Both panels get this object as their manager and find their widgets under their own
			// child objects.
			MemBuyList.Init(this, MemWin.transform.Find("ExChange/BuyList"));
			MemMyRegister.Init(this, MemWin.transform.Find("ExChange/MyRegister"));

			GameObject MainCamera4 = GameObject.Find("Camera_4");
			MemResolution[0] = MemWin.transform.Find("ExChange/BackGround/Images2").GetComponent<UISprite>();
			MemResolution[1] = MemWin.transform.Find("ExChange/BackGround/BGTop").GetComponent<UISprite>();


			//Tab
			MemTabGroup[0].Tab_Toggle = MemWin.transform.Find("ExChange/Tab_Group/Tab_Buy").GetComponent<UIToggle>();
			MemTabGroup[0].Tab_Btn = MemWin.transform.Find("ExChange/Tab_Group/Tab_Buy").GetComponent<UIButton>();
			MemTabGroup[0].Label = MemWin.transform.Find("ExChange/Tab_Group/Tab_Buy/Label").gameObject;
			MemTabGroup[0].Gra = MemWin.transform.Find("ExChange/Tab_Group/Tab_Buy/Gradation").gameObject;

			MemTabGroup[1].Tab_Toggle = MemWin.transform.Find("ExChange/Tab_Group/Tab_Buy").GetComponent<UIToggle>();
			MemTabGroup[1].Tab_Btn = MemWin.transform.Find("ExChange/Tab_Group/Tab_My").GetComponent<UIButton>();
			MemTabGroup[1].Label = MemWin.transform.Find("ExChange/Tab_Group/Tab_My/Label").gameObject;
			MemTabGroup[1].Gra = MemWin.transform.Find("ExChange/Tab_Group/Tab_My/Gradation").gameObject;
			MemTabGroup[1].New = MemWin.transform.Find("ExChange/Tab_Group/Tab_My/New_Count").gameObject;
			MemTabGroup[1].NewText = MemWin.transform.Find("ExChange/Tab_Group/Tab_My/New_Count/Count").GetComponent<UILabel>();

			
			UIEventListener.Get(MemTabGroup[0].Tab_Btn.gameObject).onClick = ClickEventTab;
			UIEventListener.Get(MemTabGroup[1].Tab_Btn.gameObject).onClick = ClickEventTab;

			// The click handler casts this parameter back to TAB_STATE to pick the tab.
			UIEventListener.Get(MemTabGroup[0].Tab_Btn.gameObject).parameter = TAB_STATE.BuyList;
			UIEventListener.Get(MemTabGroup[1].Tab_Btn.gameObject).parameter = TAB_STATE.MyRegister;

		}

		//Update//
		public override void Update()
		{

		}

		//Close//
		public override void Close()
		{
			CNGUIMngr.GetInstance.RemoveDualCloseDelegate(MemWin.name);
			// Filters are saved before Relese clears the panels.
			MemBuyList.SaveData();
			(CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).ClosePanel();
			MemBuyList.Relese();
			MemMyRegister.Relese();
			if (MemSearchList != null)
				MemSearchList.Clear();
			MemSearchList = null;
			// A list that reaches ReceiveData after closing falls into the CloseUpdate case and is
			// dropped.
			MemTabState = TAB_STATE.CloseUpdate;
			AsyncSocketSampleApp.FrmClient.GetInstance.MarketMyList();
			base.Close();
		}


		//Open//
		public override void Open()
		{
			base.Open();
			// Registers Close, with the popup's Close, under this window's name; Close removes it
			// again.
			CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, Close, (CNGUIMngr.GetInstance.MemGUIList["ExChange_PopupWin"] as CGUIExChange_Popup).Close);
			(CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).OpenPanel(COtherGameTextXml.GetInstance.GetGameTextData(1699), CloseDelegate, 90);
			// BuyList is set before InitActive so the buy tab shows as selected; InitData then
			// sets DataUpdate before the requests below go out.
			MemTabState = TAB_STATE.BuyList;
			MemBuyList.LoadData();
			MemBuyList.InitCategory();
			
			InitActive();
			InitData();
			CNGUIMngr.GetInstance.OpenSmallLoad();
			// Asks for the player's own sale list; while in DataUpdate, ReceiveData only counts
			// unseen entries from it.
			REQSaleDataList();
			MemBuyList.FirstSearch();
		}

		private void InitData()
		{
			MemBuyList.InitData();
			MemMyRegister.InitData();
			MemTabState = TAB_STATE.DataUpdate;
			MemTabGroup[0].Tab_Toggle.value = true;
			MemTabGroup[1].New.SetActive(false);
		}

		private void InitActive()
		{
			SetStateTab();
			SetStateScreen();
		}


		public void InitSearchCount()
		{
			// Starts an empty buffer; ReceiveSearchData needs it to exist, so this runs before
			// each search.
			MemSearchList = new List<_stExchangeItem_Info>();
			SearchTotalCount = 0;
			SearchNowCount = 0;
		}

		/// <summary>
		/// Counts entries whose know_ is 0; the result drives the badge on the my-register tab.
		/// </summary>
		private int GetNewCount(List<_stExchangeItem_Info> list_)
		{
			int rtn = 0;
			for (int i = 0; i < list_.Count; i ++)
			{
				if (list_[i].know_ == 0)
					rtn++;
			}

			return rtn;
			
		}

		private void SetStateScreen()
		{
			switch (MemTabState)
			{
			case TAB_STATE.BuyList:
				MemBuyList.ActiveOnOff(true);
				MemMyRegister.ActiveOnOff(false);
				break;
			case TAB_STATE.MyRegister:
				// The register panel resets its categories each time it is shown.
				MemMyRegister.InitCategory();
				MemMyRegister.ActiveOnOff(true);
				MemBuyList.ActiveOnOff(false);
				break;
			}
		}

		private void SetStateTab()
		{
			for (int i = 0; i < MemTabGroup.Length; i++)
			{
				// In DataUpdate or CloseUpdate no index matches, so both tabs are drawn as
				// unselected.
				if (i == (int)MemTabState)
				{
					MemTabGroup[i].Label.GetComponent<UILabel>().color = MemTabColorOn;
					MemTabGroup[i].Gra.SetActive(true);
					MemTabGroup[i].Label.transform.localPosition = new Vector3(0, 0, 0);

					if (i == 1)
					{
						// The new-count badge sits 10 units higher on the selected tab, in step
						// with the label.
						MemTabGroup[i].New.transform.localPosition = new Vector3(110, 25, 0);
					}

			
				}
				else
				{
					MemTabGroup[i].Label.GetComponent<UILabel>().color = MemTabColorOff;
					MemTabGroup[i].Gra.SetActive(false);
					MemTabGroup[i].Label.transform.localPosition = new Vector3(0, -10, 0);

					if (i == 1)
					{
						MemTabGroup[i].New.transform.localPosition = new Vector3(110, 15, 0);
					}
				}
			}
		}

		public void SetStateNew(int count_)
		{
			if (count_ > 0)
			{
				MemTabGroup[1].New.SetActive(true);
				MemTabGroup[1].NewText.text = count_.ToString();
			}
			else
			{
				MemTabGroup[1].New.SetActive(false);
			}
		}

		public void ReJoinScrollReSet()
		{
			// Only the register tab asks again for its list; the buy tab is left as it is.
			switch (MemTabState)
			{
			case TAB_STATE.BuyList:
				return;
			case TAB_STATE.MyRegister:
				REQSaleDataList();
				break;
			}
		}


		//CloseDelegate
		private void CloseDelegate(GameObject obj_, object data_)
		{
			Close();
		}

		private void ClickEventTab(GameObject obj_, object para_)
		{
			TAB_STATE GameState = (TAB_STATE)para_;

			// Clicking the tab that is already open does nothing.
			if (MemTabState == GameState)
				return;

			MemTabState = GameState;
			SetStateTab();
			SetStateScreen();

			switch (GameState)
			{
			case TAB_STATE.BuyList:
				// Shows the buy list's page label again, because the register tab cleared it.
				MemPopUpManager.RecievePageNumber(MemBuyList.MemPageNumber, MemBuyList.GetItemPageCount());
				break;
			case TAB_STATE.MyRegister:
				// Clears the page label for the register tab and requests its sale list under the
				// loading indicator.
				MemPopUpManager.RecievePageNumber(0 ,0);
				CNGUIMngr.GetInstance.OpenSmallLoad();
				REQSaleDataList();
				break;
			}
		}



		public void SetCategoryData()
		{
			MemPopUpManager.SetLoadDataDrop();
		}

		public void SendItemData(uint low_, uint high_)
		{
			switch (MemTabState)
			{
			case TAB_STATE.BuyList:
				// The price reply applies to the item stored by CExChangeBuyList.SaveItemData.
				RecieveClickBuyItem(MemBuyList.MemTempItemData, low_, high_);
				break;
			case TAB_STATE.MyRegister:
				MemMyRegister.SendClickItemData(low_, high_);
				break;
			}
		}


		public void ClickEventCategory(GameObject obj_, object para_)
		{
			int click_ = (int)para_;

			// Values 0 to 4 are buy filters and 5 or more belong to the register panel; both open
			// the same dropdown popup.
			if (click_ < 5)
			{
				MemPopUpManager.SetDropData(click_, MemBuyList.GetCategoryName(click_), MemBuyList.GetDropBoxCount(click_), MemBuyList.GetDropBoxVec(click_));
				MemPopUpManager.OpenPopup(1);
			}
			else
			{
				MemPopUpManager.SetDropData(click_, MemMyRegister.GetCategoryName(click_), MemMyRegister.GetDropBoxCount(click_), MemMyRegister.GetDropBoxVec(click_));
				MemPopUpManager.OpenPopup(1);

			}
			CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0007");
		}



		public void REQSaleDataList()
		{
			AsyncSocketSampleApp.FrmClient.GetInstance.MarketMyList();
		}

		public void REQSaleDataCheck()
		{
			// Clears the badge and asks the server to check for sales whose time has ended.
			SetStateNew(0);
			AsyncSocketSampleApp.FrmClient.GetInstance.MarketTimeEndCheck();
		}

		public void ReceiveData(List<_stExchangeItem_Info> list_)
		{
			CNGUIMngr.GetInstance.CloseSmallLoad();
			// Routing follows the current tab state, not which request was sent.
			switch (MemTabState)
			{
			case TAB_STATE.BuyList:
				MemBuyList.SetData(list_);
				break;
			case TAB_STATE.MyRegister:
				MemMyRegister.SetSaleData(list_);
				MemMyRegister.SetInvenData();
				REQSaleDataCheck();
				break;
			case TAB_STATE.DataUpdate:
				// After the first list sets the badge, the window moves to the buy tab and redraws
				// it.
				SetStateNew(GetNewCount(list_));
				MemTabState = TAB_STATE.BuyList;
				InitActive();
				break;
			case TAB_STATE.CloseUpdate:
				break;
			}
		}

		public void ReceiveSearchData(List<_stExchangeItem_Info> list_, ushort count_)
		{
			// Pages of 20 rounded up: a count of 45 gives 2 plus 1, so 3 pages; a count of 0 gives
			// 0, so the first call already finishes.
			int TotalCount_ = count_/20;
			
			if (count_ % 20 != 0)
				TotalCount_ = TotalCount_ + 1;

			SearchTotalCount = TotalCount_;
			// Each call counts as one page received, whatever its length.
			++SearchNowCount;

			for(int i = 0; i < list_.Count; i++)
			{
				MemSearchList.Add(list_[i]);
			}

			// Once all expected pages are in, the whole buffer goes through ReceiveData as a
			// single list.
			if (SearchNowCount >= SearchTotalCount)
			{
				ReceiveData(MemSearchList);
			}
		}

		public void SendSelectDropData(int category_, int dropNum_, string dropname_)
		{
			switch (MemTabState)
			{
			case TAB_STATE.BuyList:
				// Passes the dropdown choice to the panel of the tab that is open, to set the
				// filter and its label.
				MemBuyList.SetCategory((CATEGORY_CLICK)category_, dropNum_);
				MemBuyList.ReceiveDropData(category_, dropname_);
				break;
			case TAB_STATE.MyRegister:
				MemMyRegister.SetCategory((CATEGORY_CLICK)category_, dropNum_);
				MemMyRegister.ReceiveDropData(category_, dropname_);
				break;
			}
		}


		public void BuyDataDelete(uint exchangepk_)
		{
			// Removes the item from the buy list and redraws the current page.
			MemBuyList.DeleteListData(exchangepk_);
		}


		public void SendPageNumber(int now_, int max_)
		{
			MemPopUpManager.RecievePageNumber(now_, max_);
		}

		public void RecievePageNumber(int change_)
		{
			MemBuyList.RecievePageNumber(change_);
		}

		public void RecieveClickMyInvenItem(COwnItem item_, uint low_, uint high_)
		{
			MemPopUpManager.RecieveClickMyInvenItem(item_, low_, high_);
		}

		public void RecieveClickBuyItem(_stExchangeItem_Info item_, uint low_, uint high_)
		{
			MemPopUpManager.RecieveClickBuyItem(item_, low_, high_);
		}

		public void MoveInventoryPopUp()
		{
			if (MemWin.activeInHierarchy)
			{
				// Closes the register popup only while this window is active in the scene.
				MemPopUpManager.RegisterClose(null, null);
			}

			// Opens a confirmation popup whose confirm button calls MoveInventory.
			CPopupManager.GetInstance.PopUpOpen(ePopupType.BIG, COtherGameTextXml.GetInstance.GetGameTextData(1662), COtherGameTextXml.GetInstance.GetGameTextData(673),COtherGameTextXml.GetInstance.GetGameTextData(1654), COtherGameTextXml.GetInstance.GetGameTextData(1640), ePopUpWhere.NONE, null, MoveInventory, null);
		}

		private void MoveInventory(UnityEngine.GameObject obj, object data_)
		{
			// Closes the confirmation first, then opens the inventory window and its item popups.
			CPopupManager.GetInstance.PopupClose();
			CNGUIMngr.GetInstance.OpenGUI("InventoryWin");
			CNGUIMngr.GetInstance.OpenGUI("Item_PopUps");
		}
	};


}
