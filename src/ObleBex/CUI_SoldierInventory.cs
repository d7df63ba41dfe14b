using UnityEngine;
using System.Collections.Generic;

namespace ObleBex
{
/// <summary>
/// 용병 있기용 인벤토리 입니다.
/// </summary>
public class CUI_SoldierInventory : INGUIWin
{
	/// <summary>
	/// OnOffCenterBtn states, the same numbers as BUTTONSET.OFF_INFO and SOLDIER_INFO.
	/// </summary>
	public enum SoldierCenterState
	{
		LIST_CENTER = 0,
		SOLDIER_LIST_CENTER = 2,
	}

	/// <summary>
	/// CGUIInventoryMngr.CenterBtnEffect codes: 1 breakthrough, 2 promote, 3 injection, 4 enchant,
	/// 5 team buff, 6 all.
	/// </summary>
	public enum CenterBtnMode
	{
		INJECTION = 3,
	}
	
	#region 멤버 변수

	/// <summary>
	/// 용병 리소티션 스프라이틀
	/// </summary>
	private UISprite[] MemResolution = new UISprite[2];
	
	/// <summary>
	/// 좌측 상단의 용병의 초상화 입니다.
	/// </summary>
	private UILabel MemLeftScrollCount;
	/// <summary>
	/// Clicking this portrait runs MyCharacterDataBtb, and MyCharacterData sets its texture index
	/// from the player's character data.
	/// </summary>
	private UITexture MemMyPhoto;

	/// <summary>
	/// The five soldier filter toggles and the sort button all share SoldierSortBtn, which tells
	/// them apart only by GameObject name, so renaming these objects in the scene stops their
	/// filters from applying.
	/// </summary>
	private UIToggle MemSoldierGroupAllBtn;
	private UIToggle MemSoldierGroupOneBtn;
	private UIToggle MemSoldierGroupTwoBtn;
	private UIToggle MemSoldierGroupThreeBtn;
	private UIToggle MemSoldierGroupFourBtn;
	private UIButton MemSoldierSaleBtn;
	private UIButton MemSoldierSortBtn;
	private GameObject MemSoldierScrollObj;
	/// <summary>
	/// Handed to CGUIInventoryRender in Open so the render side fills the soldier list; itemgrid
	/// and itemscrollview below do the same for items.
	/// </summary>
	private UIGrid soldiergrid;
	private UIScrollView2 soldierscrollview;
	
	/// <summary>
	/// 우측 상단의 아이템 UI 오브젝트들 입니다.
	/// </summary>
	private UIToggle MemRightAllBtn;
	private UIToggle MemRightGroupOneBtn;
	private UIToggle MemRightGroupTwoBtn;
	private UIToggle MemRightGroupThree;
	private UILabel MemRightScrollCount;
	
	/// <summary>
	/// 우측 상단의 아이템 그룹 UI 오브젝트들 입니다.
	/// </summary>
	private UIToggle MemItemGroupAllBtn;
	/// <summary>
	/// The item filter toggles share ItemSortBtn, which also tells them apart by GameObject name
	/// ("AllBtn", "WeaponBtn", "ArmorBtn", "MaterialBtn").
	/// </summary>
	private UIToggle MemItemGroupOneBtn;
	private UIToggle MemItemGroupTwoBtn;
	private UIToggle MemItemGroupThreeBtn;
	private UIButton MemItemSaleBtn;
	private UIButton MemItemSortBtn;
	private GameObject MemItemScrollObj;
	private UIGrid itemgrid;
	private UIScrollView2 itemscrollview;
	
	/// <summary>
	/// 플레이어의 정보와, 버프 DB가 표시 되는 곳이다.
	/// 버프 DB의 경우 도움 버튼을 누르면 버프의 설명이 나오는 창이 따로 뜬다.
	/// </summary>
	private UIButton MemHelpBtn;
	private UITexture MemMyInfoData;
	private UILabel MemManualText;
	
	/// <summary>
	/// 가장 우선 순위의 버프 - MemBuff[0] 직업별 보너스
	/// 두번째 우선 순위의 버프 - MemBuff[1] 속성별 보너스
	/// 용병 보너스는 액티브 버프로 갈음.
	/// </summary>
	private UIImagesIcon[] MemBuff = new UIImagesIcon[(int)CTeamBuffManager.eTeamBuffShowType.COUNT];
	/// <summary>
	/// NGUI color-tag prefixes put in front of buff texts: the on color marks a buff that applies,
	/// the off color the "no passive" text.
	/// </summary>
	private string MemTeamBuffOnColor = "[55ff35]";
	private string MemTeamBuffOffColor = "[969696]";
	private UILabel[] MemBuffText = new UILabel[(int) CTeamBuffManager.eTeamBuffShowType.COUNT];
	
	/// <summary>
	/// One label per filter toggle: five soldier groups (All plus four) and four item groups (All
	/// plus three).
	/// </summary>
	private UILabel[] MemSoldierGroupText = new UILabel[5];
	private UILabel[] MemItemGroupText = new UILabel[4];
	
	/// <summary>
	/// Memory_Request: 레벨업으로 받는 스탯 포인트 배정을 막기 위해.
	/// true가 되면, 입력을 무시하고 false 일때만 적용된다.
	/// </summary>
	private bool MemSoldierDataRequest = false;
	public CUI_Inven_Center MemCenter = new CUI_Inven_Center();
	public CUI_Inven_Participate MemParticipate = new CUI_Inven_Participate();
	public CGUIInventoryItemPopup MemItemPopup = new CGUIInventoryItemPopup();
	public CGUIInventoryItemPopup MemItemEquipPopup = new CGUIInventoryItemPopup();
	private CGUIInventoryMyCharPopup MemMyCharPopup = new CGUIInventoryMyCharPopup();
	private CGUIDisassemble MemDisassemblePopup = new CGUIDisassemble();
	private CGUISoulInjection MemSoulInjectionPopup = new CGUISoulInjection();
	private CUI_Soldier_PopUp MemSoldierPopUp = new CUI_Soldier_PopUp();

	/// <summary>
	/// Enchant, breakthrough and combine popups all bind to the same "Soldier_PopUps" root in Init,
	/// as do the disassemble and soul injection popups.
	/// </summary>
	private CGUIInventorySoldierEnchant MemSoldierEnchant = new CGUIInventorySoldierEnchant();
	private CGUIInventorySoldierBreakthrough MemSoldierBreakthrough = new CGUIInventorySoldierBreakthrough();
	private CGUIInventorySoldierCombine MemSoldierCombine = new CGUIInventorySoldierCombine();
	/// <summary>
	/// Combine effect state: ActiveSoldierMixEffect sets these, Update reads them until the effect
	/// ends.
	/// </summary>
	private GameObject MemSoldierMixEffect;
	private bool MemSoldierMixUpdate = false;
	/// <summary>
	/// Seconds of scaled time since an effect started; shared by the combine and breakthrough
	/// blocks in Update, and each active block adds one deltaTime per frame.
	/// </summary>
	private float MemEffectTimer = 0f;
	private CSoldierDataBase MemNewSoldier = null;
	/// <summary>
	/// Keeps the breakthrough popup from opening more than once between the 3 and 4 second marks in
	/// Update.
	/// </summary>
	private bool MemBreakthroughPopUpOpened = false;

	#endregion
	
	public CUI_SoldierInventory() {}

	public override bool BeforeLoading()
	{
		return true;
	}

	/// <summary>
	/// Resolves every widget by a fixed child path under "Inventory" and hooks its click handler; a
	/// missing path throws here, so scene changes must keep these names.
	/// </summary>
	public override void Init()
	{
		base.Init();

		Transform inventory = MemWin.transform.FindChild("Inventory");

		GameObject cam = GameObject.Find("Camera_3");

		// Index 0 and 1 are the two background sprites; nothing else in this class reads them.
		MemResolution[0] = inventory.FindChild("Images/Images2").GetComponent<UISprite>();
		MemResolution[1] = inventory.FindChild("Images/BGTop").GetComponent<UISprite>();

		/// 팝업과 가운에 오브젝트들.
		MemCenter.Init(inventory.FindChild("Center").gameObject);
		// The two item popups get different roots: ItemPopUp for the right list, ItemPopUp_Left
		// for the equipped side.
		MemItemPopup.Init(inventory.FindChild("ItemPopUp"));
		MemItemEquipPopup.Init(inventory.FindChild("ItemPopUp_Left"));
		MemMyCharPopup.Init(inventory.FindChild("MyPlayerPopUp"));
		MemSoldierPopUp.Init(inventory.FindChild("SoldierPopUp"));
		MemDisassemblePopup.Init(inventory.FindChild("Soldier_PopUps"));
		MemSoulInjectionPopup.Init(inventory.FindChild("Soldier_PopUps"));
		MemParticipate.Init(inventory.FindChild("Participate").gameObject);

		MemSoldierEnchant.Init(inventory.FindChild("Soldier_PopUps"));
		MemSoldierBreakthrough.Init(inventory.FindChild("Soldier_PopUps"));
		MemSoldierCombine.Init(inventory.FindChild("Soldier_PopUps"));

		/// 용병 관련.
		MemSoldierScrollObj = inventory.FindChild("SoldierScroll").gameObject;
		// Text ids are looked up in COtherGameTextXml; the trailing comments give the labels they
		// show.
		MemSoldierScrollObj.transform.FindChild("Soldier_Text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1795); // 용병창 텍스트

		MemLeftScrollCount = MemSoldierScrollObj.transform.FindChild("SoldierCount/text").GetComponent<UILabel>();
		MemMyPhoto = MemSoldierScrollObj.transform.FindChild("MyInfo/tex_Char").GetComponent<UITexture>();
		// Tapping the portrait returns to the default centre view; the help button opens the team
		// buff explanation.
		UIEventListener.Get(MemMyPhoto.gameObject).onClick = MyCharacterDataBtb;
		MemHelpBtn = MemSoldierScrollObj.transform.FindChild("MyInfo/HelpBtn").GetComponent<UIButton>();
		UIEventListener.Get(MemHelpBtn.gameObject).onClick = BuffHelpBtn;

		// The three buff slots are indexed by eTeamBuffShowType, the same index BuffTextSetting
		// and TopDataHide use.
		MemBuff[(int) CTeamBuffManager.eTeamBuffShowType.NORMAL] = MemSoldierScrollObj.transform.FindChild("MyInfo/ButtA").GetComponent<UIImagesIcon>();
		MemBuffText[(int) CTeamBuffManager.eTeamBuffShowType.NORMAL] = MemSoldierScrollObj.transform.FindChild("MyInfo/ButtA/text").GetComponent<UILabel>();
		MemBuff[(int) CTeamBuffManager.eTeamBuffShowType.ATTRIBUTE] = MemSoldierScrollObj.transform.FindChild("MyInfo/ButtB").GetComponent<UIImagesIcon>();
		MemBuffText[(int) CTeamBuffManager.eTeamBuffShowType.ATTRIBUTE] = MemSoldierScrollObj.transform.FindChild("MyInfo/ButtB/text").GetComponent<UILabel>();

		MemBuff[(int) CTeamBuffManager.eTeamBuffShowType.ACTIVE] = MemSoldierScrollObj.transform.FindChild("MyInfo/ButtC").GetComponent<UIImagesIcon>();
		MemBuffText[(int) CTeamBuffManager.eTeamBuffShowType.ACTIVE] = MemSoldierScrollObj.transform.FindChild("MyInfo/ButtC/text").GetComponent<UILabel>();

		MemManualText = MemSoldierScrollObj.transform.FindChild("MyInfo/MaterialText").GetComponent<UILabel>();
		
		// Each group toggle gets its label text and the shared SoldierSortBtn handler.
		MemSoldierGroupAllBtn = MemSoldierScrollObj.transform.FindChild("AllBtn").GetComponent<UIToggle>();
		MemSoldierGroupText[0] = MemSoldierScrollObj.transform.FindChild("AllBtn/text").GetComponent<UILabel>();
		MemSoldierGroupText[0].GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1858);
		UIEventListener.Get(MemSoldierGroupAllBtn.gameObject).onClick = SoldierSortBtn;
		MemSoldierGroupOneBtn = MemSoldierScrollObj.transform.FindChild("Group_OneBtn").GetComponent<UIToggle>();
		MemSoldierGroupText[1] = MemSoldierScrollObj.transform.FindChild("Group_OneBtn/text").GetComponent<UILabel>();
		MemSoldierGroupText[1].GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1859);
		UIEventListener.Get(MemSoldierGroupOneBtn.gameObject).onClick = SoldierSortBtn;
		MemSoldierGroupTwoBtn = MemSoldierScrollObj.transform.FindChild("Group_TwoBtn").GetComponent<UIToggle>();
		MemSoldierGroupText[2] = MemSoldierScrollObj.transform.FindChild("Group_TwoBtn/text").GetComponent<UILabel>();
		MemSoldierGroupText[2].GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1860);
		UIEventListener.Get(MemSoldierGroupTwoBtn.gameObject).onClick = SoldierSortBtn;
		MemSoldierGroupThreeBtn = MemSoldierScrollObj.transform.FindChild("Group_ThreeBtn").GetComponent<UIToggle>();
		MemSoldierGroupText[3] = MemSoldierScrollObj.transform.FindChild("Group_ThreeBtn/text").GetComponent<UILabel>();
		MemSoldierGroupText[3].GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1861);
		UIEventListener.Get(MemSoldierGroupThreeBtn.gameObject).onClick = SoldierSortBtn;
		MemSoldierGroupFourBtn = MemSoldierScrollObj.transform.FindChild("Group_FourBtn").GetComponent<UIToggle>();
		MemSoldierGroupText[4] = MemSoldierScrollObj.transform.FindChild("Group_FourBtn/text").GetComponent<UILabel>();
		MemSoldierGroupText[4].GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2099);
		UIEventListener.Get(MemSoldierGroupFourBtn.gameObject).onClick = SoldierSortBtn;
		MemSoldierSaleBtn = MemSoldierScrollObj.transform.FindChild("SaleBtn").GetComponent<UIButton>();
		UIEventListener.Get(MemSoldierSaleBtn.gameObject).onClick = SoldierSaleBtn;
		MemSoldierSaleBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1857);
		// The sort button starts on SoldierSortBtn; OnOffSaleBtn later swaps its handler between
		// sorting and cancelling a multi-sale.
		MemSoldierSortBtn = MemSoldierScrollObj.transform.FindChild("SoltBtn").GetComponent<UIButton>();
		UIEventListener.Get(MemSoldierSortBtn.gameObject).onClick = SoldierSortBtn;
		
		/// 아이템 인벤토리 관련.
		MemItemScrollObj = inventory.FindChild("ItemScroll").gameObject;
		MemItemScrollObj.transform.FindChild("Soldier_Text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1865); // 전투 정보 텍스트
		
		MemRightScrollCount = MemItemScrollObj.transform.FindChild("SoldierCount/text").GetComponent<UILabel>();
		MemItemGroupAllBtn = MemItemScrollObj.transform.FindChild("AllBtn").GetComponent<UIToggle>();
		MemItemGroupAllBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1858); // 전체보기
		UIEventListener.Get(MemItemGroupAllBtn.gameObject).onClick = ItemSortBtn;
		
		MemItemGroupOneBtn = MemItemScrollObj.transform.FindChild("WeaponBtn").GetComponent<UIToggle>();
		MemItemGroupOneBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1862); // 무기
		UIEventListener.Get(MemItemGroupOneBtn.gameObject).onClick = ItemSortBtn;
		
		MemItemGroupTwoBtn = MemItemScrollObj.transform.FindChild("ArmorBtn").GetComponent<UIToggle>();
		MemItemGroupTwoBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1863); // 방어구
		UIEventListener.Get(MemItemGroupTwoBtn.gameObject).onClick = ItemSortBtn;

		MemItemGroupThreeBtn = MemItemScrollObj.transform.FindChild("MaterialBtn").GetComponent<UIToggle>();
		MemItemGroupThreeBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1864); // 재료
		UIEventListener.Get(MemItemGroupThreeBtn.gameObject).onClick = ItemSortBtn;

		MemItemSaleBtn = MemItemScrollObj.transform.FindChild("SaleBtn").GetComponent<UIButton>();
		MemItemSaleBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1857); // 판매
		UIEventListener.Get(MemItemSaleBtn.gameObject).onClick = ItemSaleBtn;

		MemItemSortBtn = MemItemScrollObj.transform.FindChild("SoltBtn").GetComponent<UIButton>();
		UIEventListener.Get(MemItemSortBtn.gameObject).onClick = ItemSortBtn;

		// Grids and scroll views are only stored here; Open passes them to CGUIInventoryRender.
		itemgrid = MemItemScrollObj.transform.FindChild("Item_Scroll_View/Item_Grid").GetComponent<UIGrid>();
		itemscrollview = MemItemScrollObj.transform.FindChild("Item_Scroll_View").GetComponent<UIScrollView2>();
		
		soldiergrid = MemSoldierScrollObj.transform.FindChild("Scroll View/Grid").GetComponent<UIGrid>();
		soldierscrollview = MemSoldierScrollObj.transform.FindChild("Scroll View").GetComponent<UIScrollView2>();

		// Found by an absolute scene path outside this window, so the UI Root hierarchy must
		// already exist when Init runs.
		MemSoldierMixEffect = GameObject.Find("UI Root/Camera_1/Anchor-Center/Effect").transform.FindChild("hfx-ui-soldier-mix01").gameObject;
	}
	
	/// <summary>
	/// Puts the window into a clean default state each time it opens: default help state, scroll
	/// sort flags, default "all" filters on both sides, render counts, both lists shown, all popups
	/// reset, and sort buttons back to sort mode.
	/// </summary>
	public override void Open()
	{
		base.Open();
		
		CGUIHelpMngr.InvenState = eInventoryState.Default;

		// Both scroll-sort flags are set before the filters below, and Close sets them again so
		// the next Open starts the same way.
		CGUIInventoryMngr.GetInstance.SetSoldierOpenScoll_Sort(true);
		CGUIInventoryMngr.GetInstance.SetItemOpenScoll_Sort(true);

		CGUIInventoryMngr.GetInstance.PopUpWindow();
		
		// Integer division; for example an inventory capacity of 100 gives 100 / 3 + 1 = 34, and a
		// soldier capacity of 50 gives 17.
		CGUIInventoryRender.GetInstance.SetItemCount(Global.GetInstance.Inventory / 3 + 1); // 정렬하다가 Item이 늘어나서 창이 늘어나지 않게 하기 위하여.
		CGUIInventoryRender.GetInstance.SetSoldierCount(Global.GetInstance.CardInventory / 3 + 1);
		
		CGUIInventoryMngr.GetInstance.SetLeftScrollSort(eInventorySort.LeftDefaultAll);

		CGUIInventoryMngr.GetInstance.SetRightScrollSort(eInventorySort.RightDefaultAll);

		CGUIInventoryRender.GetInstance.SetSoldierScroll(soldiergrid, soldierscrollview);
		CGUIInventoryRender.GetInstance.SetItemScroll(itemgrid, itemscrollview);
		
		MemItemScrollObj.SetActive(true);
		MemSoldierScrollObj.SetActive(true);
		
		// Code 6 is the "all" centre effect; every Close* popup method here returns to it as well.
		CGUIInventoryMngr.GetInstance.CenterBtnEffect((byte)6);

		// The right counter starts from the current item count, shown as "count / capacity".
		ItemCount(CInventoryManager.GetInstance.MemInven.MemInven.Count);
		MyCharacterData();

		((CGUIMainStatus)CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"]).OpenPanel(COtherGameTextXml.GetInstance.GetGameTextData(1570) /* 인벤토리 */, CloseDelegate, 0);

		// Each popup gets ObjOnOff(1), the same call the Close* methods use on their popup, so
		// none carries over from a previous opening.
		MemItemPopup.ObjOnOff(1);
		MemItemEquipPopup.ObjOnOff(1);
		MemMyCharPopup.ObjOnOff(1);
		MemSoldierPopUp.ObjOnOff(1);
		MemSoldierEnchant.ObjOnOff(1);
		MemSoldierBreakthrough.ObjOnOff(1);
		MemSoldierCombine.ObjOnOff(1);
		// Centre button state 0, the same value SoldierSortBtn picks when no soldier is loaded.
		MemCenter.OnOffCenterBtn(0);
		MemCenter.Open();
		
		GroupBtnSetting();
		BuffTextSetting();

		// Registers Close and the item popup window's Close with the GUI manager under this
		// window's name; Close removes that entry first.
		CNGUIMngr.GetInstance.ADDCloseDelegate(this.MemWin.name, Close, ((CUI_Inven_Popup)CNGUIMngr.GetInstance.MemGUIList["Item_PopUps"]).Close);
		// Stores the item count that CloseItemInfo_Right and CloseItemInfo_Left compare against to
		// spot items added or removed while a popup was open.
		CGUIInventoryRender.GetInstance.SetUseItemCount(CInventoryManager.GetInstance.MemInven.MemInven.Count); // 처음에 세팅해줌!

		// Type 0 is the soldier side and 1 the item side; value true with issale true restores the
		// sort-mode button.
		OnOffSaleBtn(0, true, true);
		OnOffSaleBtn(1, true, true);
	}

	/// <summary>
	/// 파티버프와 팀버프를 셋팅하는 함수.
	/// </summary>
	public void BuffTextSetting()
	{
		// Every label is first reset to the off-color "no passive" text, so a slot with no
		// matching buff keeps that text.
		for(int i = 0; i < (int)CTeamBuffManager.eTeamBuffShowType.COUNT; ++i)
		{
			MemBuffText[i].text = MemTeamBuffOffColor + COtherGameTextXml.GetInstance.GetGameTextData(1450); // 패시브가 없는 상태임을 알린다.
		}
		// CheckData runs before the passive list is read so the counts below match current data.
		CTeamBuffManager.GetInstance.CheckData();
		if(CTeamBuffManager.GetInstance.MemMyPassiveList.Count > 0)
		{
			for(int i = 0; i < CTeamBuffManager.GetInstance.MemMyPassiveList.Count; ++i)
			{
				// Buffs the parser cannot find come back null and are skipped, leaving that slot's
				// off text in place.
				CTeamBuff teamBuffData =COtherXMLParser.GetInstance.GetTeambuff(CTeamBuffManager.GetInstance.MemMyTeamBuffList[i].MemPK);
				if(teamBuffData != null)
				{
					// JOB buffs fill the NORMAL slot, MERCENARY the ACTIVE slot, ATTRIBUTE its own
					// slot; a later entry of the same type overwrites an earlier one.
					switch(teamBuffData.MemType)
					{
					case CTeamBuff.eTeamBuffType.JOB:
						MemBuffText[(int) CTeamBuffManager.eTeamBuffShowType.NORMAL].text = MemTeamBuffOnColor + CTeamBuffManager.GetInstance.MemMyPassiveList[i].MemPassiveText;
						break;
					case CTeamBuff.eTeamBuffType.MERCENARY:
						MemBuffText[(int) CTeamBuffManager.eTeamBuffShowType.ACTIVE].text = MemTeamBuffOnColor + CTeamBuffManager.GetInstance.MemMyPassiveList[i].MemPassiveText;
						break;
					case CTeamBuff.eTeamBuffType.ATTRIBUTE:
						MemBuffText[(int) CTeamBuffManager.eTeamBuffShowType.ATTRIBUTE].text = MemTeamBuffOnColor + CTeamBuffManager.GetInstance.MemMyPassiveList[i].MemPassiveText;
						break;
					}
				}
			}
		}
		// 패시브 부분을 세팅해 준다.
		MemParticipate.SetBuffData();

		// 탐색 창 버프 부분.
		if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("DungeonEnterWin") == true)
		{
			// The dungeon entry window's team buffs are refreshed only when it is registered, has
			// a window object and is active in the hierarchy.
			if(null != CNGUIMngr.GetInstance.MemGUIList["DungeonEnterWin"].MemWin && CNGUIMngr.GetInstance.MemGUIList["DungeonEnterWin"].MemWin.activeInHierarchy == true)
			{
				var dungeonEnterWin = CNGUIMngr.GetInstance.MemGUIList["DungeonEnterWin"] as CUI_DungeonEnter;

				dungeonEnterWin.SetTeamBuff();
			}
		}
	}

	/// <summary>
	/// Signature matches the main status panel's close callback, passed in Open.
	/// </summary>
	public void CloseDelegate( GameObject ptr_, object obj_ ) 
	{
		Close();
	}
	
#region 버튼 선택
	
	/// <summary>
	/// Returns the inventory manager to its default view, closes item info and hides the
	/// participate arrow.
	/// </summary>
	private void MyCharacterDataBtb(GameObject ptr_ , object obj_)
	{
		CGUIInventoryMngr.GetInstance.ChangeDefault();
		CGUIInventoryMngr.GetInstance.ItemInfoCloseTwo();

		MemParticipate.ParticipateArrow(false);
	}

	/// <summary>
	/// 플레이어 용병의 포토샷.
	/// </summary>
	public void MyCharacterData()
	{
		// Looks up the player's character data by object code and shows its big UI texture number
		// in the portrait.
		CMyCharacter playerData = CPlayerManager.GetInstance.MyPlayerData;
		CCharacterData charData = COtherXMLParser.GetInstance.GetCharacterData(playerData.MemObjectCode);
		MemMyPhoto.sellectTextureNum = charData.MemBigUINumber;
	}
	
	/// <summary>
	/// The click sound plays first, so it is heard even when an active multi-sale on either side
	/// blocks the team buff window.
	/// </summary>
	private void BuffHelpBtn(GameObject ptr_, object obj_)
	{
		CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0007");
		if(CGUIInventoryMngr.GetInstance.MemMultiSaleOn_Soldier == true || CGUIInventoryMngr.GetInstance.MemMultiSaleOn_Item == true)
		{
			return;
		}
		CGUIInventoryMngr.GetInstance.OpenTeamBuff();
	}

	/// <summary>
	/// True from OpenDisassemble until CloseDisassemble or CloseSoulInjection resets it.
	/// </summary>
	public bool GetSoldierDataRequest()
	{
		return MemSoldierDataRequest;
	}
	
	public void SetSoldierDataRequest(bool data_)
	{
		MemSoldierDataRequest = data_;
	}
	
	/// <summary>
	/// Null check lets this run before Init; the text reads, for example, "12 / 50" with 12
	/// soldiers and capacity 50.
	/// </summary>
	public void SoldierCount(int count_)
	{
		if(MemLeftScrollCount == null)
		{
			return;
		}
		MemLeftScrollCount.text = count_+" / "+Global.GetInstance.CardInventory;
	}
	
	/// <summary>
	/// Sets the left filter from the clicked object's name, then, if a soldier multi-sale is
	/// active, cancels it and restores the centre view.
	/// </summary>
	public void SoldierSortBtn(GameObject ptr_ , object obj_)
	{
		if(ptr_.name == "AllBtn")
		{
			CGUIInventoryMngr.GetInstance.SetLeftScrollSort(eInventorySort.LeftFilter_All);	
		}
		if(ptr_.name == "Group_OneBtn")
		{
			CGUIInventoryMngr.GetInstance.SetLeftScrollSort(eInventorySort.LeftFilter_Num0); // 방어형
		}
		if(ptr_.name == "Group_TwoBtn")
		{
			CGUIInventoryMngr.GetInstance.SetLeftScrollSort(eInventorySort.LeftFilter_Num1); // 화염형
		}
		if(ptr_.name == "Group_ThreeBtn")
		{
			CGUIInventoryMngr.GetInstance.SetLeftScrollSort(eInventorySort.LeftFilter_Num2); // 냉기형
		}
		if(ptr_.name == "Group_FourBtn")
		{
			CGUIInventoryMngr.GetInstance.SetLeftScrollSort(eInventorySort.LeftFilter_Num3); // 대지형
		}
		// The sort button resets to the "all" filter and also resets the group toggles to match.
		if(ptr_.name == "SoltBtn")
		{
			CGUIInventoryMngr.GetInstance.SetLeftScrollSort(eInventorySort.LeftFilter_All);
			GetSoldierGroupAllBtn();
		}

		// Picks are cleared and the flag turned off before the centre button is chosen, so the
		// centre view is rebuilt outside multi-sale mode.
		if(CGUIInventoryMngr.GetInstance.MemMultiSaleOn_Soldier == true)
		{
			CGUIInventoryMngr.GetInstance.ClearPick_Soldiers();
			CGUIInventoryMngr.GetInstance.MemMultiSaleOn_Soldier = false;
			// No soldier loaded gives state 0; a loaded soldier with slot_ other than 0 gives 2; a
			// loaded soldier with slot_ 0 gives 1.
			if(CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad() == null)
			{
				OnOffCenterBtn(0);
			}
			else if(CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad().slot_ != 0)
			{
				OnOffCenterBtn(2);
			}
			else
			{
				OnOffCenterBtn(1);
			}
			SetCenterText(string.Empty);
			OnOffSaleBtn(0, true, true);

			// Re-shows model info and sets the load state to ON so the loaded character is shown
			// again after multi-sale.
			CGUIInventoryRender.GetInstance.ModelInfo();
			CGUIInventoryRender.GetInstance.MemInvenCharLoadState = CGUIInventoryRender.eCharacterLoadState.ON;
		}
	}
	
	/// <summary>
	/// Clears the new flag on every soldier and every owned item; Close calls it so new marks last
	/// only until the window closes.
	/// </summary>
	public void NewMarkDelete()
	{
		foreach (KeyValuePair<uint, CSoldierDataBase> itr in SoldierBaseData.GetInstance.MemMercenaryData)
		{
			itr.Value.newSoldier = false;
		}
		
		foreach (KeyValuePair<uint, COwnItem> itr in CInventoryManager.GetInstance.MemInven.MemInven)
		{
			itr.Value.MemNewItem = false;
		}
	}

	/// <summary>
	/// Selling logic lives in CGUIInventoryMngr; the right side uses RightSale the same way.
	/// </summary>
	public void SoldierSaleBtn(GameObject ptr_ , object obj_)
	{
		CGUIInventoryMngr.GetInstance.LeftSale();
	}
	
	public GameObject GetItemScrollObj()
	{
		return this.MemItemScrollObj;
	}
	/// <summary>
	/// Reads MemRightScrollCount without a check, so it must run after Init.
	/// </summary>
	public void ItemCount(int count_)
	{
		MemRightScrollCount.text = count_+" / "+Global.GetInstance.Inventory;
	}
	
	/// <summary>
	/// Sets the right filter by object name; a name matching none of the checks leaves the filter
	/// unchanged.
	/// </summary>
	public void ItemSortBtn(GameObject ptr_ , object obj_)
	{
		if(ptr_.name == "AllBtn")
		{
			CGUIInventoryMngr.GetInstance.SetRightScrollSort(eInventorySort.RightFilter_All);
		}
		
		if(ptr_.name == "WeaponBtn")
		{
			CGUIInventoryMngr.GetInstance.SetRightScrollSort(eInventorySort.RightFilter_Weapon);
		}
		if(ptr_.name == "ArmorBtn")
		{
			CGUIInventoryMngr.GetInstance.SetRightScrollSort(eInventorySort.RightFilter_Armor);
		}
		if(ptr_.name == "MaterialBtn")
		{
			CGUIInventoryMngr.GetInstance.SetRightScrollSort(eInventorySort.RightFilter_Material);
		}
		
		if(ptr_.name == "SoltBtn")
		{
			CGUIInventoryMngr.GetInstance.SetRightScrollSort(eInventorySort.RightFilter_All);
		}

		// On cancel the centre button becomes 5 when a soldier is loaded and 0 otherwise, then the
		// item sort button returns to sort mode.
		if(CGUIInventoryMngr.GetInstance.MemMultiSaleOn_Item == true)
		{
			CGUIInventoryMngr.GetInstance.ClearPick_Items();
			CGUIInventoryMngr.GetInstance.MemMultiSaleOn_Item = false;
			if(CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad() != null)
			{
				OnOffCenterBtn(5);
			}
			else
			{
				OnOffCenterBtn(0);
			}
			SetCenterText(string.Empty);
			OnOffSaleBtn(1, true, true);
			CGUIInventoryRender.GetInstance.ModelInfo();
			CGUIInventoryRender.GetInstance.MemInvenCharLoadState = CGUIInventoryRender.eCharacterLoadState.ON;
		}
	}
	
	public void ItemSaleBtn(GameObject ptr_ , object obj_)
	{
	    CGUIInventoryMngr.GetInstance.RightSale();
	}
	
	/// <summary>
	/// Only the two "all" toggles are switched on here.
	/// </summary>
	public void GroupBtnSetting() // 창이 열릴때 실행 되는 부분이다.
	{
		MemItemGroupAllBtn.value = true;
		MemSoldierGroupAllBtn.value = true;
	}
	
	/// <summary>
	/// Turns "all" on and the three other item toggles off so the toggles match the RightFilter_All
	/// sort set just before it.
	/// </summary>
	public void GetItemGroupAllBtn()
	{
		MemItemGroupAllBtn.value = true;
		MemItemGroupOneBtn.value = false;
		MemItemGroupTwoBtn.value = false;
		MemItemGroupThreeBtn.value = false;
	}
	
	/// <summary>
	/// The null check lets this be called before Init; after Init all five toggles are set.
	/// </summary>
	public void GetSoldierGroupAllBtn()
	{
		if(null != MemSoldierGroupAllBtn)
		{
			MemSoldierGroupAllBtn.value = true;
			MemSoldierGroupOneBtn.value = false;
			MemSoldierGroupTwoBtn.value = false;
			MemSoldierGroupThreeBtn.value = false;
			MemSoldierGroupFourBtn.value = false;
		}
	}
#endregion
	
	/// <summary>
	/// Runs popup progress while the manager requests it, the timed combine and breakthrough
	/// effects, the inventory character update and the enchant effect, in that order, every frame.
	/// </summary>
	public override void Update()
	{	
		if(CGUIInventoryMngr.GetInstance.GetInjectionUpdateRequest() == true)
		{
			MemSoulInjectionPopup.Progress();
		}

		if(CGUIInventoryMngr.GetInstance.GetDisassembleUpdateRequest() == true)
		{
			MemDisassemblePopup.Progress();
		}

		// Combine effect: its result at the 1.8 mark and its end at the 2.3 mark.
		if(MemSoldierMixUpdate == true)
		{
			// Thresholds scale with Time.timeScale; at timeScale 1 this fires once the timer
			// reaches 1.8, at timeScale 2 once it reaches 3.6.
			if(1.8f * Time.timeScale <= MemEffectTimer)
			{
				// Nulling MemNewSoldier makes EndCombine and the sound happen only once while the
				// timer stays above 1.8.
				if(MemNewSoldier != null)
				{
					CSoundPlayerManager.GetInstance.OneShotPlay("Ef_0002");
					CGUIInventoryMngr.GetInstance.EndCombine(MemNewSoldier);
					MemNewSoldier = null;
				}
				// MemStartText keeps the soul mix popup to a single opening until the 2.3 mark
				// resets it.
				if(MemCenter.MemStartText == false)
				{
					CGUISoldierUpGradePopUpMngr.GetInstance.OpenPopUp(eUpGradePopUpState.SoulMix, CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad());
					MemCenter.MemStartText = true;
				}
			}
			// At 2.3 the effect is hidden, flags and timer reset, and the front box removed; the
			// timer still gets this frame's deltaTime after the reset.
			if(2.30f * Time.timeScale <= MemEffectTimer)
			{
				MemSoldierMixUpdate = false;
				MemSoldierMixEffect.SetActive(false);
				// 편성창이 닫히기전까지는 이펙트가 어디에서 이벤트를 가져왔는지 모르기 때문에 꼭 닫아두어야 했었다. (잊지 말기.)
				MemCenter.MemStartText = false;
				MemEffectTimer = 0f;
				
				CNGUIMngr.GetInstance.FrontBoxDelete();
			}
			MemEffectTimer += Time.deltaTime;
		}
		// Breakthrough effect: popup at the 3 mark, end at the 4 mark, using the same timeScale
		// scaling as above.
		if(MemSoldierBreakthrough.MemEffectUpdate == true)
		{
			if(3f * Time.timeScale <= MemEffectTimer && MemBreakthroughPopUpOpened == false)
			{
				CGUISoldierUpGradePopUpMngr.GetInstance.OpenPopUp(eUpGradePopUpState.SoulUpGrade, CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad());
				MemBreakthroughPopUpOpened = true;
			}
			// Ends the effect on the popup, resets the shared timer and popup flag, tells the
			// manager the breakthrough is done and removes the front box.
			if(4f * Time.timeScale <= MemEffectTimer)
			{
				CSoundPlayerManager.GetInstance.OneShotPlay("Ef_0002");
				MemSoldierBreakthrough.ResetEffect();
				MemEffectTimer = 0f;
				MemBreakthroughPopUpOpened = false;
				
				CGUIInventoryMngr.GetInstance.EndBreakthrough();

				CNGUIMngr.GetInstance.FrontBoxDelete();
			}
			MemEffectTimer += Time.deltaTime;
		}

		// Runs every frame whether or not an effect is active.
		CGUIInventoryRender.GetInstance.InvenCharacterUpDate();

		/// 강화 이펙트 체크용.
		if(MemSoldierEnchant.GetEftUpDate() == true)
		{
			// The enchant popup steps its own effect only while it reports one running.
			MemSoldierEnchant.EftUpDate();
		}
	}

	/// <summary>
	/// EnchantEftStart, SoldierBreakLimite and OnOffCenterBtn only pass through to the sub-panel;
	/// the breakthrough effect they start is then timed in Update.
	/// </summary>
	public void EnchantEftStart(bool bool_)
	{
		MemSoldierEnchant.EftStart(bool_);
	}

	public void SoldierBreakLimite()
	{
		MemSoldierBreakthrough.StartEffect();
	}

	public void OnOffCenterBtn(int type_)
	{
		MemCenter.OnOffCenterBtn(type_);
	}
	
	/// <summary>
	/// States 1, 2 and 4 show text 1215 with the player block hidden, 5 shows text 1135, 6 shows
	/// the player block with no text; any other value changes nothing.
	/// </summary>
	public void TopDataTextSetting(byte state_) // 상단의 내용물이 바뀔때 실행하는 부분.
	{
		switch(state_)
		{
		case 1:
			TopDataHide(false, true, COtherGameTextXml.GetInstance.GetGameTextData(1215)); // 강화
			break;
		case 2:
			TopDataHide(false, true, COtherGameTextXml.GetInstance.GetGameTextData(1215)); // 강화
			break;
		case 4:
			TopDataHide(false, true, COtherGameTextXml.GetInstance.GetGameTextData(1215)); // 강화
			break;
		case 5:
			TopDataHide(false, true, COtherGameTextXml.GetInstance.GetGameTextData(1135)); // 문구
			break;
		case 6:
			// 원래는 이자리에 버프가 보여야 한다.
			TopDataHide(true, false, string.Empty);
			break;
		}
	}
	
	/// <summary>
	/// data_ shows or hides the help button, portrait and all three buff icons together; text_
	/// shows or hides the manual label, whose text is always set.
	/// </summary>
	private void TopDataHide(bool data_, bool text_, string text)
	{
		MemHelpBtn.gameObject.SetActive(data_);
		MemMyPhoto.gameObject.SetActive(data_);
		MemBuff[(int) CTeamBuffManager.eTeamBuffShowType.NORMAL].gameObject.SetActive(data_);
		MemBuff[(int) CTeamBuffManager.eTeamBuffShowType.ATTRIBUTE].gameObject.SetActive(data_);
		MemBuff[(int) CTeamBuffManager.eTeamBuffShowType.ACTIVE].gameObject.SetActive(data_);
		MemManualText.gameObject.SetActive(text_);
		MemManualText.text = text;
	}

	
	/// <summary>
	/// Undoes window state in order: drops its close delegate, closes the status panel, refreshes
	/// dungeon and exchange windows, resets manager state, clears new marks and assets, ends
	/// multi-sale, resets scroll flags, then calls base.Close last.
	/// </summary>
	public override void Close()
	{
		CNGUIMngr.GetInstance.RemoveDualCloseDelegate(this.MemWin.name);
		((CGUIMainStatus)CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"]).ClosePanel();

		// 던전탐색에 용병이 편성이 변경되어 있을 가능성을 체크한다.
		CUI_DungeonEnter dungeonEnterWin = CNGUIMngr.GetInstance.GetClassAtOpen<CUI_DungeonEnter>("DungeonEnterWin");
		// The dungeon entry window, when open, gets the registered soldiers in slots 1, 2 and 3
		// and then its sweep totals.
		if(dungeonEnterWin != null)
		{
			dungeonEnterWin.ChangeSoldier(cRegistSoldier.GetInstance.GetData(1), cRegistSoldier.GetInstance.GetData(2), cRegistSoldier.GetInstance.GetData(3));
			// 2012-03-08 전광판 정리된 수치를 받는 곳입니다.
			dungeonEnterWin.SetTotalSweepData();
		}

		// The exchange window's list is refreshed only when it is registered, has a window object
		// and is active.
		if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("ExChangeWin") == true)
		{
			if(null != CNGUIMngr.GetInstance.MemGUIList["ExChangeWin"].MemWin && CNGUIMngr.GetInstance.MemGUIList["ExChangeWin"].MemWin.activeInHierarchy == true)
			{
				var exchangeWin =CNGUIMngr.GetInstance.MemGUIList["ExChangeWin"] as CGUIExChange;
				exchangeWin.ReJoinScrollReSet();
			}
		}
		// Manager-side cleanup: equipment setup, new-item marks, open-window check, character and
		// item sort reset.
		CGUIInventoryMngr.GetInstance.CloesSoldierEquipSetting();
		CGUIInventoryMngr.GetInstance.SetInventoryNewHide(false);
		CGUIInventoryMngr.GetInstance.FindOpenWindowCheck();
		
		CGUIInventoryMngr.GetInstance.InventoryNewHide(false);
		CGUIInventoryMngr.GetInstance.DungeonNewItemHide();
		CGUIInventoryMngr.GetInstance.CharacterClear();
		CGUIInventoryMngr.GetInstance.ResetSort_Item();

		MemParticipate.Clase();
		CToolTipManager.GetInstance.Close();

		// Must run before assets are cleared since it walks all soldier and item data.
		NewMarkDelete();

		CLoadCharacterManager.GetInstace.MercenaryAssetClear();

		// 일괄 판매 종료 한다.
		CGUIInventoryMngr.GetInstance.MultiSaleOnOff_Soldier(false);
		// Both multi-sales are turned off so the next Open starts in sort mode.
		CGUIInventoryMngr.GetInstance.MultiSaleOnOff_Item(false);

		// 스크롤뷰 다시 여는 부분.
		CGUIInventoryMngr.GetInstance.SetSoldierOpenScoll_Sort(true);
		// The same flags Open sets, so the scroll views reset whether or not Open runs next.
		CGUIInventoryMngr.GetInstance.SetItemOpenScoll_Sort(true);

		// The base window close runs after all of this class's cleanup.
		base.Close();
	}

	/// <summary>
	/// Sets the equip mode from the popup state and equipped slots, shows the item, hides the right
	/// list and passes the item to the "InventoryWin" window's centre panel.
	/// </summary>
	public void OpenItemInfo_Right(COwnItem data_)
	{
		if(CGUIInventoryMngr.GetInstance.ItmePopUpState() == true)
		{
			// If the popup state is true but both equip renders are null, equip mode and button
			// text are left as they were.
			if(MemCenter.GetEquipItemRender(0) != null || MemCenter.GetEquipItemRender(1) != null)
			{
				MemCenter.SetItemEquip(true);
				MemItemPopup.SetEquipBtnText(1);
			}
		}
		else
		{
			MemCenter.SetItemEquip(false);
			MemItemPopup.SetEquipBtnText(0);
		}
		MemItemPopup.SetData(data_, 1);
		MemItemScrollObj.SetActive(false);
		
		// Fetched from the GUI list by name; a cast that fails gives null and the step is skipped.
		CUI_SoldierInventory Win = CNGUIMngr.GetInstance.MemGUIList["InventoryWin"] as CUI_SoldierInventory;
		if(Win != null)
		{
			Win.MemCenter.SetEquipOwnItem(data_);
		}
	}
	/// <summary>
	/// Hides the item popup, shows the right list again and either re-sorts or restores the scroll
	/// position.
	/// </summary>
	public void CloseItemInfo_Right()
	{
		MemItemPopup.ObjOnOff(1);
		MemItemScrollObj.SetActive(true);
		
		// A changed count means items were added or removed while the popup was open; for example
		// 40 recorded and 39 now, so the list is rebuilt under the "all" filter and 39 becomes the
		// new count.
		if(CGUIInventoryRender.GetInstance.GetUseItemCount() != CInventoryManager.GetInstance.MemInven.MemInven.Count)
		{
			CGUIInventoryMngr.GetInstance.SetRightScrollSort(eInventorySort.RightFilter_All);
			GetItemGroupAllBtn();
			CGUIInventoryRender.GetInstance.SetUseItemCount(CInventoryManager.GetInstance.MemInven.MemInven.Count);
		}
		else
		{
			CGUIInventoryRender.GetInstance.GetItemScrollview().ReSelectDataSavePos(CGUIInventoryRender.GetInstance.GetItmeCount());
		}
		// Both stat comparisons are reset to 0 so neither popup keeps a comparison from the closed
		// item.
		if(MemItemEquipPopup != null)
		{
			MemItemEquipPopup.SetLeftItemStat(0);
			MemItemPopup.SetRightItemStat(0);
		}
	}
	/// <summary>
	/// A null item is ignored; otherwise the left popup shows it and the soldier list is hidden.
	/// </summary>
	public void OpenItemInfo_Left(COwnItem data_)
	{
		if(data_ == null)
		{
			return ;
		}
		MemItemEquipPopup.SetData(data_, 2);
		MemSoldierScrollObj.SetActive(false);
	}
	/// <summary>
	/// Also re-checks the item count, since an equip change made from the left popup can change the
	/// right list.
	/// </summary>
	public void CloseItemInfo_Left()
	{
		MemItemEquipPopup.ObjOnOff(1);
		MemSoldierScrollObj.SetActive(true);
		
		if(CGUIInventoryRender.GetInstance.GetUseItemCount() != CInventoryManager.GetInstance.MemInven.MemInven.Count)
		{
			CGUIInventoryMngr.GetInstance.SetRightScrollSort(eInventorySort.RightFilter_All);
			CGUIInventoryRender.GetInstance.SetUseItemCount(CInventoryManager.GetInstance.MemInven.MemInven.Count);
			GetItemGroupAllBtn();
		}
		else
		{
			CGUIInventoryRender.GetInstance.GetItemScrollview().ReSelectDataSavePos(CGUIInventoryRender.GetInstance.GetItmeCount());
		}

		if(MemItemEquipPopup != null)
		{
			MemItemPopup.SetRightItemStat(0);
			MemItemEquipPopup.SetLeftItemStat(0);
		}
	}
	public void RightItemPopUpUpDate(COwnItem data_)
	{
		MemItemPopup.UpDateData(data_);
	}
	public void LeftItemPopUpUpDate(COwnItem data_)
	{
		MemItemEquipPopup.UpDateData(data_);
	}

	/// <summary>
	/// Clears both skill choices before the character popup fills, then hides the item list.
	/// </summary>
	public void OpenMyCharInfo()
	{
		CGUIInventoryMngr.GetInstance.NotChoiceSkill();
		CGUIInventoryMngr.GetInstance.NotPs_ChoiceSkill();
		MemMyCharPopup.SetData();
		MemItemScrollObj.SetActive(false);
	}

	/// <summary>
	/// Refreshes the character popup contents without changing which list is visible.
	/// </summary>
	public void MyCharData()
	{
		if(MemMyCharPopup != null)
		{
			MemMyCharPopup.SetData();
		}
	}

	public void CloseMyCharInfo()
	{
		MemMyCharPopup.ObjOnOff(1);
		MemItemScrollObj.SetActive(true);
	}

	/// <summary>
	/// Soldier info and its close mirror the item popups: show popup and hide the item list, then
	/// the reverse.
	/// </summary>
	public void OpenSoldierInfo(CSoldierDataBase data_)
	{
		MemSoldierPopUp.SetData(data_);
		MemItemScrollObj.SetActive(false);
	}
	public void CloseSoldierInfo()
	{
		MemSoldierPopUp.ObjOnOff(1);
		MemItemScrollObj.SetActive(true);
	}

	/// <summary>
	/// type_ 0 opens enchant with the soldier as the target; any other value adds it as material,
	/// or, when no target is set yet (left PK 0), uses it as the target and returns false.
	/// </summary>
	public bool OpenSoldierEnchant(CSoldierDataBase data_, int type_)
	{
		if(type_ == 0)
		{
		    MemSoldierEnchant.SetData(data_);
			CGUIInventoryMngr.GetInstance.CenterBtnEffect((byte)4);
    		MemItemScrollObj.SetActive(false);
		}
		else
		{
			// Unlike breakthrough and combine, this fallback also switches the centre effect to
			// code 4.
			if(MemSoldierEnchant.GetLeftPK() == 0)
			{
				// 드랍을 해도 의뢰할수 없는 경우에 대한 처리.
			    MemSoldierEnchant.SetData(data_);
				CGUIInventoryMngr.GetInstance.CenterBtnEffect((byte)4);
				return false;
			}
			else
			{
			    MemSoldierEnchant.SetData_Material(data_);
			}
		}
		return true;
	}

	/// <summary>
	/// Same pattern as enchant: type_ 0 sets the target and effect code 1, otherwise material or,
	/// with no target, target plus false.
	/// </summary>
	public bool OpenSoldierBreakthrough(CSoldierDataBase data_, int type_)
	{
		if(type_ == 0)
		{
			MemSoldierBreakthrough.SetData(data_);
			MemItemScrollObj.SetActive(false);
			CGUIInventoryMngr.GetInstance.CenterBtnEffect((byte)1);
		}
		else
		{
			if(MemSoldierBreakthrough.GetLeftPK() == 0)
			{
				// 드랍을 해도 의뢰할수 없는 경우에 대한 처리.
				MemSoldierBreakthrough.SetData(data_);
				return false;
			}
			else
			{
				MemSoldierBreakthrough.SetData_Material(data_);
			}
		}
		return true;
	}

	/// <summary>
	/// Each upgrade popup close restores the item list, the "all" centre effect and the soldier
	/// "all" toggle.
	/// </summary>
	public void CloseSoldierEnchant()
	{
		MemSoldierEnchant.ObjOnOff(1);
		MemItemScrollObj.SetActive(true);
		CGUIInventoryMngr.GetInstance.CenterBtnEffect((byte)6);
		GetSoldierGroupAllBtn();
	}
	public void CloseSoldierBreakthrough()
	{
		MemSoldierBreakthrough.ObjOnOff(1);
		MemItemScrollObj.SetActive(true);
		CGUIInventoryMngr.GetInstance.CenterBtnEffect((byte)6);
		GetSoldierGroupAllBtn();
	}

	/// <summary>
	/// These End* methods forward server completion to their popups; the combine and breakthrough
	/// effects are timed in Update.
	/// </summary>
	public void EndEnchant()
	{
		MemSoldierEnchant.EndEnchant();
	}
	public void EndBreakthrough()
	{
		MemSoldierBreakthrough.EndBreakthrough();
	}
	public void EndCombine()
	{
		MemSoldierCombine.EndCombnine();
	}

	/// <summary>
	/// Same pattern with effect code 2 for the target case.
	/// </summary>
	public bool OpenSoldierCombine(CSoldierDataBase data_, int type_)
	{
		if(type_ == 0)
		{
			MemSoldierCombine.SetData(data_);
			MemItemScrollObj.SetActive(false);
			CGUIInventoryMngr.GetInstance.CenterBtnEffect((byte)2);
		}
		else
		{
			if(MemSoldierCombine.GetLeftPK() == 0)
			{
				// 드랍을 해도 의뢰할수 없는 경우에 대한 처리.
				MemSoldierCombine.SetData(data_);
				return false;
			}
			else
			{
				MemSoldierCombine.SetData_Material(data_);
			}
		}
		return true;
	}

	public void CloseSoldierCombine()
	{
		MemSoldierCombine.ObjOnOff(1);
		MemItemScrollObj.SetActive(true);
		CGUIInventoryMngr.GetInstance.CenterBtnEffect((byte)6);
		GetSoldierGroupAllBtn();
	}
	
	/// <summary>
	/// 가운데 슬롯 4개중에 해당하는 부분의 텍스트를 변경한다.
	/// </summary>
	public void SetCenterText(string data_)
	{
		MemCenter.SetCenterText(data_);
	}
	
	/// <summary>
	/// Clears the soldier data request flag before closing, as CloseDisassemble does.
	/// </summary>
	public void CloseSoulInjection()
	{
		SetSoldierDataRequest(false);

		MemSoulInjectionPopup.ObjOnOff(1);
		MemSoulInjectionPopup.Close();
		MemItemScrollObj.SetActive(true);
		CGUIInventoryMngr.GetInstance.CenterBtnEffect((byte)6);
		GetSoldierGroupAllBtn();
	}
	
	/// <summary>
	/// Window 1 is disassemble, 2 is soul injection; other numbers do nothing.
	/// </summary>
	public void ChangeSlotData(CSoldierDataBase data_, int WinNum_)
	{
		switch(WinNum_)
		{
		case 1:
			MemDisassemblePopup.ChangeSlot(data_);
			break;
		case 2:
			MemSoulInjectionPopup.ChangeSlot(data_);
			break;
		}
	}

	/// <summary>
	/// Sets the request flag so other code can see a disassemble is in progress, then opens the
	/// popup and hides the item list.
	/// </summary>
	public void OpenDisassemble(CSoldierDataBase SoldierData_)
	{
		SetSoldierDataRequest(true);

		MemDisassemblePopup.Open(SoldierData_);
		CGUIInventoryMngr.GetInstance.CenterBtnEffect((byte)6);
		MemItemScrollObj.SetActive(false);
	}
	public void CloseDisassemble()
	{
		SetSoldierDataRequest(false);

		MemDisassemblePopup.ObjOnOff(1);
		MemDisassemblePopup.Close();
		CGUIInventoryMngr.GetInstance.CenterBtnEffect((byte)6);
		MemItemScrollObj.SetActive(true);
		GetSoldierGroupAllBtn();
	}
	/// <summary>
	/// Server replies for disassemble and soul injection, passed straight to their popups.
	/// </summary>
	public void ACKDissaemble(ushort code_, ushort count_)
	{
		MemDisassemblePopup.ACKDissaemble(code_, count_);
	}
	public void ACKDiSsaembleRelese()
	{
		MemDisassemblePopup.ACKDissambleRelese();
	}
	public void ACKSoulInjection(_stMercenaryData soldierdata, byte success_)
	{
		MemSoulInjectionPopup.ACKSoulInjection(soldierdata, success_);
	}
	public void ACKSoulInjectionRelese()
	{
		MemSoulInjectionPopup.ACKSoulInjectionRelese();
	}
	
	/// <summary>
	/// Starts the combine effect timed in Update; MemSoldierMixUpdate becomes true even when
	/// active_ is false, and data_ is handed to EndCombine at the 1.8 mark.
	/// </summary>
	public void ActiveSoldierMixEffect(bool active_, CSoldierDataBase data_)
	{
		MemSoldierMixEffect.SetActive(active_);
		MemSoldierMixUpdate = true;
		MemEffectTimer = 0f;
		MemSoldierCombine.StartEffect();
		MemNewSoldier = data_;
	}
	
	/// <summary>
	/// Cancel handler the soldier sort button gets in sale mode: ends multi-sale, restores the last
	/// left filter and centre view, and returns the button to sort mode.
	/// </summary>
	public void SaleFail_Soldier(GameObject ptr_ , object obj_)
	{
		CGUIInventoryMngr.GetInstance.MultiSaleOnOff_Soldier(false);
		// Reapplies the filter that was active before multi-sale rather than resetting to "all".
		CGUIInventoryMngr.GetInstance.SetLeftScrollSort(CGUIInventoryMngr.GetInstance.GetLastLeftScrollSort());

		if(CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad() != null)
		{
			OnOffCenterBtn(5);
		}
		else
		{
			OnOffCenterBtn(0);
		}
		SetCenterText(string.Empty);
		CGUIInventoryRender.GetInstance.ModelInfo();
		CGUIInventoryRender.GetInstance.MemInvenCharLoadState = CGUIInventoryRender.eCharacterLoadState.ON;
		OnOffSaleBtn(0, true, true);
	}
	
	/// <summary>
	/// Item-side twin of SaleFail_Soldier, restoring the last right filter.
	/// </summary>
	public void SaleFail_Item(GameObject ptr_ , object obj_)
	{
		CGUIInventoryMngr.GetInstance.MultiSaleOnOff_Item(false);
		CGUIInventoryMngr.GetInstance.SetRightScrollSort(CGUIInventoryMngr.GetInstance.GetLastRightScrollSort());

		if(CGUIInventoryMngr.GetInstance.GetInvenSoldierLoad() != null)
		{
			OnOffCenterBtn(5);
		}
		else
		{
			OnOffCenterBtn(0);
		}
		SetCenterText(string.Empty);
		CGUIInventoryRender.GetInstance.ModelInfo();
		CGUIInventoryRender.GetInstance.MemInvenCharLoadState = CGUIInventoryRender.eCharacterLoadState.ON;
		OnOffSaleBtn(1, true, true);
	}
	
	/// <summary>
	/// type_ 0 is the soldier side, 1 the item side. value_ sets the sale button's visibility; with
	/// issale_ true the sort button also switches between sort mode (text 1559, green, sort
	/// handler) and cancel mode (text 1549, red, SaleFail handler).
	/// </summary>
	public void OnOffSaleBtn(int type_, bool value_, bool issale_)
	{
		if(type_ == 0)
		{
			MemSoldierSaleBtn.gameObject.SetActive(value_);
			
			// With issale_ false only the sale button visibility changes and the sort button keeps
			// its text and handler.
			if(issale_ == true)
			{
				if(value_ == true)
				{
					MemSoldierSortBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1559); // 정렬
					UIEventListener.Get(MemSoldierSortBtn.gameObject).onClick = SoldierSortBtn;
					MemSoldierSortBtn.normalSprite = "Common_Btn1_Green";
					MemSoldierSortBtn.hoverSprite = "Common_Btn1_Green";
					MemSoldierSortBtn.pressedSprite = "Common_Btn1_Green";
				}
				else
				{
					// Cancel mode hides the sale button above and then shows it again here, so
					// after OnOffSaleBtn(0, false, true) it stays visible.
					MemSoldierSaleBtn.gameObject.SetActive(true);
					
					MemSoldierSortBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1549); // 취소
					UIEventListener.Get(MemSoldierSortBtn.gameObject).onClick = SaleFail_Soldier;
					MemSoldierSortBtn.normalSprite = "Common_Btn1_Red";
					MemSoldierSortBtn.hoverSprite = "Common_Btn1_Red";
					MemSoldierSortBtn.pressedSprite = "Common_Btn1_Red";
				}
			}
		}

		// Not an else branch, but type_ cannot be 0 and 1 at once, so only one side changes per
		// call.
		if(type_ == 1)
		{
			MemItemSaleBtn.gameObject.SetActive(value_);
			
			if(issale_ == true)
			{
				if(value_ == true)
				{
					MemItemSortBtn.transform.FindChild("text").GetComponent<UILabel>().text =  COtherGameTextXml.GetInstance.GetGameTextData(1559); // 정렬
					UIEventListener.Get(MemItemSortBtn.gameObject).onClick = ItemSortBtn;
					MemItemSortBtn.normalSprite = "Common_Btn1_Green";
					MemItemSortBtn.hoverSprite = "Common_Btn1_Green";
					MemItemSortBtn.pressedSprite = "Common_Btn1_Green";
				}
				else
				{
					MemItemSaleBtn.gameObject.SetActive(true);
					
					MemItemSortBtn.transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1549); // 취소
					UIEventListener.Get(MemItemSortBtn.gameObject).onClick = SaleFail_Item;
					MemItemSortBtn.normalSprite = "Common_Btn1_Red";
					MemItemSortBtn.hoverSprite = "Common_Btn1_Red";
					MemItemSortBtn.pressedSprite = "Common_Btn1_Red";
				}
			}
		}
	}
	
	/// <summary>
	/// Clears the item data held by both item popups.
	/// </summary>
	public void ImtemPopUpClose()
	{
		MemItemEquipPopup.SetItemData(null);
		MemItemPopup.SetItemData(null);
	}
	
	/// <summary>
	/// Hands the enchant popup's tutorial button to callers outside this window.
	/// </summary>
	public GameObject GetTutorialEnchantBtn()
	{
		return MemSoldierEnchant.GetTutorialBtn();
	}
}
}
