/*
 * Drives a collection screen with two tabs, mercenaries and equipment, each backed by a scroll
 * view of rows built from the two collection data managers. Open resets the tab and category state
 * and calls RenewalData, which refreshes the New badges, rebuilds both row lists, feeds them to
 * the scroll views and then shows the parts that belong to the current tab. Tab clicks only swap
 * which prepared scroll is visible, while category clicks rebuild just the mercenary rows. Row
 * items can call SendPopupSoldierData or SendPopupItemData to fill and open a shared popup window,
 * and Close clears every New mark and empties the rows.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace ObleBex
{
    /// <summary>
    /// Init must run before Open, because Open and nearly everything it calls reach the widgets
    /// that Init looks up under MemWin.
    /// </summary>
    public class CGUICollection : INGUIWin
    {
        //로딩중인 상태
        private bool MemLoadFlag1 = false;      // Prefab1 Load Flag
        private bool MemLoadFlag2 = false;      // Prefab2 Load Flag

        #region MemberVariable

        /// <summary>
        /// Taken from the GUI manager's list when Init finds a matching window there, otherwise
        /// created and registered by Init.
        /// </summary>
        private CGUISoldierInfoPopUp MemPopUpManager = null;    //개별 보기 팝업창.

        /// <summary>
        /// Holds Mercenary or Equip; the enum starts at 1, so (int)MemMainTab - 1 is the index into
        /// MemTabGroup.
        /// </summary>
        private MainTabState MemMainTab;      //메인 탭 상태
        /// <summary>
        /// Cast to int, this is the index of the highlighted category button, so the button order
        /// in MemCategory must match the numeric order of eCharAttribute.
        /// </summary>
        private eCharAttribute MemMercenaryTab = eCharAttribute.ALL;        //서브 탭 상태
        /// <summary>
        /// An array of structs: fields set through MemTabGroup[i] change the element in place,
        /// whereas a copy taken into a local variable would not.
        /// </summary>
        private TabGroup[] MemTabGroup;      //메인 탭 그룹

        /// <summary>
        /// Label colour for the selected tab; MemTabColorOff is used for the other tab.
        /// </summary>
        private Color MemTabColorOn = new Color(255 / 255f, 226 / 255f, 165 / 255f);

        private Color MemTabColorOff = new Color(126 / 255f, 102 / 255f, 74 / 255f);

        private UIButton[] MemCategory;  //카테고리 버튼

        /// <summary>
        /// Text colour of the selected category button; the Alpha pair below is applied to each
        /// button's bg sprite and differs only in alpha, 200 against 120 out of 255.
        /// </summary>
        private Color MemCategoryColorOn = new Color(255 / 255f, 190 / 255f, 91 / 255f);

        private Color MemCategoryColorOff = new Color(103 / 255f, 79 / 255f, 70 / 255f);

        private Color MemCategoryAlphaOn = new Color(255 / 255f, 255 / 255f, 255 / 255f, 200 / 255f);

        private Color MemCategoryAlphaOff = new Color(255 / 255f, 255 / 255f, 255 / 255f, 120 / 255f);

        private UIScrollView3 MemSoldierScroll;  //용병 scroll    
        private UIScrollView3 MemItemScroll;     //장비 scroll

        private UIScrollBar MemScrollBar;    //scrollbar

        private GameObject MemCategoryMain;    //메인 카테고리

        private UILabel MemInfoText;    //설명 텍스트

        private UILabel MemMainText;    //수집 텍스트

        private UISprite[] MemReolution = new UISprite[2];

        private UILabel MemMainCountText;   //수집 카운트

        /// <summary>
        /// Each inner list is one scroll row: a group contributes one row holding a single header
        /// entry, then rows of up to 11 mercenaries.
        /// </summary>
        private List<List<MercenaryCollectionData>> MemScreenSoldierData = new List<List<MercenaryCollectionData>>();     //중복처리 안된 용병 데이터 보관함.
        /// <summary>
        /// Each inner list is one scroll row: either a single summary copy of a title entry or a
        /// run of member entries.
        /// </summary>
        private List<List<EquipCollectionData>> MemScreenItemData = new List<List<EquipCollectionData>>();               //중복처리 안된 장비 데이터 보관함.

        #endregion

        /// <summary>
        /// Returns true only when both bar prefabs have been loaded, on this call or an earlier
        /// one.
        /// </summary>
        public override bool BeforeLoading()
        {
            if (null != CNGUIMngr.GetInstance.LoadPrefab("Collection_Soldier_Bar"))
                MemLoadFlag1 = true;        //Prefab Load flag 설정.
            if (null != CNGUIMngr.GetInstance.LoadPrefab("Collection_Item_Bar"))
                MemLoadFlag2 = true;        //Prefab Load flag 설정.

            if (MemLoadFlag1 && MemLoadFlag2)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Does nothing per frame; all refresh work happens in the event handlers and RenewalData.
        /// </summary>
        public override void Update()
        {
        }

        /// <summary>
        /// Looks up every widget under MemWin, sets tab and category labels from game text and
        /// wires the click handlers; nearly every other method reads the references stored here.
        /// </summary>
        public override void Init()
        {
            base.Init();

            #region 팝업창.

            // Reuses a popup already registered under this name only when it has a built window
            // and is a CGUISoldierInfoPopUp; otherwise a new one is registered and its GUI
            // initialised.
            if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("SoldierCollection_LobbyWin") == true && null != CNGUIMngr.GetInstance.MemGUIList["SoldierCollection_LobbyWin"].MemWin && CNGUIMngr.GetInstance.MemGUIList["SoldierCollection_LobbyWin"] is CGUISoldierInfoPopUp)
            {
                MemPopUpManager = CNGUIMngr.GetInstance.MemGUIList["SoldierCollection_LobbyWin"] as CGUISoldierInfoPopUp;
            }
            else
            {
                MemPopUpManager = new CGUISoldierInfoPopUp();
                CNGUIMngr.GetInstance.SetUIClass("SoldierCollection_LobbyWin", MemPopUpManager, 1, UIAnchor.Side.Center);
                CNGUIMngr.GetInstance.InitSubGUI("SoldierCollection_LobbyWin");
            }
            #endregion

            GameObject camera2D = GameObject.Find("Camera_4");

            MemReolution[0] = MemWin.transform.FindChild("SoldierCollection/BackGround/Images2").GetComponent<UISprite>();
            MemReolution[1] = MemWin.transform.FindChild("SoldierCollection/BackGround/BGTop").GetComponent<UISprite>();

            // Two tabs and five category buttons; these sizes bound the loops below and those in
            // SetStateTab and SetStateCategory.
            MemTabGroup = new TabGroup[2];
            MemCategory = new UIButton[5];

            #region 컨텐츠 찾기

            MemTabGroup[0].Tab_Toggle = MemWin.transform.FindChild("SoldierCollection/Tab_Group/Tab_Buy").GetComponent<UIToggle>();
            MemTabGroup[0].Tab_Btn = MemWin.transform.FindChild("SoldierCollection/Tab_Group/Tab_Buy").GetComponent<UIButton>();
            MemTabGroup[0].Label = MemWin.transform.FindChild("SoldierCollection/Tab_Group/Tab_Buy/Label").gameObject;
            MemTabGroup[0].Label.GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1795);             //용병 탭.
            MemTabGroup[0].Gra = MemWin.transform.FindChild("SoldierCollection/Tab_Group/Tab_Buy/Gradation").gameObject;
            MemTabGroup[0].New = MemWin.transform.FindChild("SoldierCollection/Tab_Group/Tab_Buy/New_Count").gameObject;
            MemTabGroup[0].NewText = MemWin.transform.FindChild("SoldierCollection/Tab_Group/Tab_Buy/New_Count/Count").GetComponent<UILabel>();

            MemTabGroup[1].Tab_Toggle = MemWin.transform.FindChild("SoldierCollection/Tab_Group/Tab_My").GetComponent<UIToggle>();
            MemTabGroup[1].Tab_Btn = MemWin.transform.FindChild("SoldierCollection/Tab_Group/Tab_My").GetComponent<UIButton>();
            MemTabGroup[1].Label = MemWin.transform.FindChild("SoldierCollection/Tab_Group/Tab_My/Label").gameObject;
            MemTabGroup[1].Label.GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1796);                //장비 탭.
            MemTabGroup[1].Gra = MemWin.transform.FindChild("SoldierCollection/Tab_Group/Tab_My/Gradation").gameObject;
            MemTabGroup[1].New = MemWin.transform.FindChild("SoldierCollection/Tab_Group/Tab_My/New_Count").gameObject;
            MemTabGroup[1].NewText = MemWin.transform.FindChild("SoldierCollection/Tab_Group/Tab_My/New_Count/Count").GetComponent<UILabel>();

            MemInfoText = MemWin.transform.FindChild("SoldierCollection/Info_Text").GetComponent<UILabel>();

            MemMainText = MemWin.transform.FindChild("SoldierCollection/CollectionList/Category_Main/Text").GetComponent<UILabel>();

            MemMainCountText = MemWin.transform.FindChild("SoldierCollection/CollectionList/Category_Main/Main_Count_Text").GetComponent<UILabel>();

            MemCategoryMain = MemWin.transform.FindChild("SoldierCollection/CollectionList/Category_Main/Btn_Group").gameObject;

            MemSoldierScroll = MemWin.transform.FindChild("SoldierCollection/CollectionList/Soldier_Scroll").GetComponent<UIScrollView3>();
            MemItemScroll = MemWin.transform.FindChild("SoldierCollection/CollectionList/Item_Scroll").GetComponent<UIScrollView3>();

            MemScrollBar = MemWin.transform.FindChild("SoldierCollection/CollectionList/Scroll Bar").GetComponent<UIScrollBar>();

            MemCategory[0] = MemWin.transform.FindChild("SoldierCollection/CollectionList/Category_Main/Btn_Group/All_Btn").GetComponent<UIButton>();
            MemCategory[0].transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1797);                     //전체.
            MemCategory[1] = MemWin.transform.FindChild("SoldierCollection/CollectionList/Category_Main/Btn_Group/Wonder_Btn").GetComponent<UIButton>();
            MemCategory[1].transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1798);                 //원더 독수리.
            MemCategory[2] = MemWin.transform.FindChild("SoldierCollection/CollectionList/Category_Main/Btn_Group/Hounds_Btn").GetComponent<UIButton>();
            MemCategory[2].transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1799);                 //스완 사냥개.
            MemCategory[3] = MemWin.transform.FindChild("SoldierCollection/CollectionList/Category_Main/Btn_Group/Raven_Btn").GetComponent<UIButton>();
            MemCategory[3].transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1800);                  //하이랜더.
            MemCategory[4] = MemWin.transform.FindChild("SoldierCollection/CollectionList/Category_Main/Btn_Group/Wind_Btn").GetComponent<UIButton>();
            MemCategory[4].transform.FindChild("text").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2098);

            // Tab parameters are index + 1 so they cast directly to MainTabState, whose first
            // value is 1: tab 0 gives Mercenary, tab 1 gives Equip.
            for (int index = 0; index < MemTabGroup.Length; index++)
            {
                UIEventListener.Get(MemTabGroup[index].Tab_Btn.gameObject).onClick = new UIEventListener.VoidDelegate(DelegateEventTab);
                UIEventListener.Get(MemTabGroup[index].Tab_Btn.gameObject).parameter = index + 1;
            }

            // Category parameters are the raw button index, cast to eCharAttribute in
            // DelegateEventCategory.
            for (int index = 0; index < MemCategory.Length; index++)
            {
                UIEventListener.Get(MemCategory[index].gameObject).onClick = new UIEventListener.VoidDelegate(DelegateEventCategory);
                UIEventListener.Get(MemCategory[index].gameObject).parameter = index;
            }
            #endregion
        }

        public override void Open()
        {
            base.Open();
            (CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).OpenPanel(COtherGameTextXml.GetInstance.GetGameTextData(1639), DelegateClose, 90);

            // Registers Close under the window name with the GUI manager; Close removes the entry
            // again.
            CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, Close);

            // InitData must run first because RenewalData reads MemMainTab and MemMercenaryTab to
            // choose the rows and the visible parts.
            InitData();
            RenewalData();
        }

        public override void Close()
        {
            CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);
            base.Close();
            (CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).ClosePanel();

            // New marks are cleared before RequestNewActive, so the bottom-right controller
            // refreshes against the emptied New lists.
            ClearNewAll();
            RequestNewActive();
            // Row data and scroll items are dropped on close and rebuilt by RenewalData on the
            // next Open.
            ClearScrollDataAll();
        }

        //New 상태 모두 초기화.
        private void ClearNewAll()
        {
            CEquipCollectionDataManager.GetInstance.ItemNewDeleteAll();
            CMercenaryCollectionDataManager.GetInstance.MercenaryNewDeleteAll();
        }

        //용병/장비 New 상태 갱신 요청
        private void RequestNewActive()
        {
            // Does nothing when the bottom-right window is not registered or is not a
            // CUI_Controller_Right.
            if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("MainBottomRightWin") == true)
            {
                CUI_Controller_Right ui_ctr = CNGUIMngr.GetInstance.MemGUIList["MainBottomRightWin"] as CUI_Controller_Right;

                if (ui_ctr != null)
                    ui_ctr.SetCollectionNewActive();
            }
        }

        /// <summary>
        /// Badges are refreshed first, then the rows for both tabs are emptied and rebuilt, then
        /// the category highlight and the tab-dependent parts of the screen are updated.
        /// </summary>
        public void RenewalData()
        {
            InitNewState();
            ClearScrollDataAll();
            SetScrollDataAll();
            SetStateCategory();
            SetScreenActive();
        }
        /// <summary>
        /// 데이터 초기화 및 버튼 기본 설정
        /// </summary>
        private void InitData()
        {
            // Every Open starts on the mercenary tab with the ALL category, whatever was selected
            // when the window last closed.
            MemMainTab = MainTabState.Mercenary;
            MemMercenaryTab = eCharAttribute.ALL;

            MemTabGroup[0].Tab_Toggle.value = true;
            MemCategoryMain.SetActive(true);

            MemCategory[0].gameObject.GetComponent<UIToggle>().value = true;
        }

        /// <summary>
        /// 용병/장비 New 상태 초기화.
        /// </summary>
        private void InitNewState()
        {
            // The badge shows the number of New codes, so 3 codes give the text "3"; with none the
            // badge is hidden.
            if (CMercenaryCollectionDataManager.GetInstance.MemNewCode.Count >= 1)
            {
                MemTabGroup[0].New.SetActive(true);
                MemTabGroup[0].NewText.text = CMercenaryCollectionDataManager.GetInstance.MemNewCode.Count.ToString();
            }
            else
                MemTabGroup[0].New.SetActive(false);


            if (CEquipCollectionDataManager.GetInstance.MemNewCode.Count >= 1)
            {
                MemTabGroup[1].New.SetActive(true);
                MemTabGroup[1].NewText.text = CEquipCollectionDataManager.GetInstance.MemNewCode.Count.ToString();
            }
            else
                MemTabGroup[1].New.SetActive(false);

        }

        /// <summary>
        /// 중복처리 안된 용병 장비 데이터 초기화.
        /// </summary>
        private void ClearScrollDataAll()
        {
            // Both scroll references are null-checked here before RemoveAll.
            if (MemItemScroll != null)
                MemItemScroll.RemoveAll();
            if (MemSoldierScroll != null)
                MemSoldierScroll.RemoveAll();

            //중복처리 안된 리스트 초기화.
            MemScreenSoldierData.Clear();
            MemScreenItemData.Clear();
        }

        /// <summary>
        /// 용병/장비 스크롤 데이터 set.
        /// </summary>
        private void SetScrollDataAll()
        {
            // Each tab builds its row lists before inserting them, because the insert methods size
            // the scroll from the list count.
            SetScrollMercenaryData();
            InsertMercenaryScrollData();

            SetScrollEquipData();
            InsertEquipScrollData();

            InitScrollBarValue();
        }
        /// <summary>
        /// 수집율 세팅
        /// </summary>
        private void SetCollectionCount()
        {
            string mainTitel = string.Empty;
            string myCount = string.Empty;
            string totalCount = string.Empty;

            switch (MemMainTab)
            {
                case MainTabState.Mercenary:
                    mainTitel = COtherGameTextXml.GetInstance.GetGameTextData(1452);            //메인타이틀 '용병'
                    // NGUI colour tags colour the owned count green and switch to white for the
                    // total, so 7 of 20 becomes "[9AFF40]7[FFFFFF] / 20".
                    myCount = "[9AFF40]" + CMercenaryCollectionDataManager.GetInstance.GetMyMercenaryCount().ToString();         //내가 수집한 용병
                    totalCount = "[FFFFFF] / " + CMercenaryCollectionDataManager.GetInstance.GetTotalMercenaryCount().ToString();   //총
                    break;
                case MainTabState.Equip:
                    mainTitel = COtherGameTextXml.GetInstance.GetGameTextData(1451);            //메인타이틀 '장비'
                    myCount = "[9AFF40]" + CEquipCollectionDataManager.GetInstance.GetMyItemCount().ToString();                 //내가 수집한 장비
                    totalCount = "[FFFFFF] / " + CEquipCollectionDataManager.GetInstance.GetTotalItemCount().ToString();         //총.
                    break;
            }

            MemMainCountText.text = myCount + totalCount;
            MemMainText.text = mainTitel;
        }

        /// <summary>
        /// 카테고리 스테이트 설정
        /// </summary>
        private void SetStateCategory()
        {
            // With category index 2 selected, button 2 gets the On colours and buttons 0, 1, 3 and
            // 4 get the Off colours.
            int i = (int)MemMercenaryTab;

            for (int index = 0; index < MemCategory.Length; index++)
            {
                if (index == i)
                {
                    MemCategory[index].transform.FindChild("text").GetComponent<UILabel>().color = MemCategoryColorOn;
                    MemCategory[index].transform.FindChild("bg").GetComponent<UISprite>().color = MemCategoryAlphaOn;
                }
                else
                {
                    MemCategory[index].transform.FindChild("text").GetComponent<UILabel>().color = MemCategoryColorOff;
                    MemCategory[index].transform.FindChild("bg").GetComponent<UISprite>().color = MemCategoryAlphaOff;
                }
            }

        }

        /// <summary>
        /// 메인탭 스테이트 설정
        /// </summary>
        private void SetStateTab()
        {
            for (int index = 0; index < MemTabGroup.Length; index++)
            {
                // MainTabState starts at 1, so Equip, value 2, selects index 1.
                if (index == (int)MemMainTab - 1)
                {
                    MemTabGroup[index].Label.GetComponent<UILabel>().color = MemTabColorOn;
                    MemTabGroup[index].Gra.SetActive(true);
                    // The selected tab's label sits 10 units higher than an unselected one's (0
                    // against -10), and its New badge also 10 units higher (25 against 15).
                    MemTabGroup[index].Label.transform.localPosition = new Vector3(0, 0, 0);
                    MemTabGroup[index].New.transform.localPosition = new Vector3(110, 25, 0);
                }
                else
                {
                    MemTabGroup[index].Label.GetComponent<UILabel>().color = MemTabColorOff;
                    MemTabGroup[index].Gra.SetActive(false);
                    MemTabGroup[index].Label.transform.localPosition = new Vector3(0, -10, 0);
                    MemTabGroup[index].New.transform.localPosition = new Vector3(110, 15, 0);
                }
            }
        }

        //활성화된 scroll 세팅.
        private void SetActiveScroll()
        {
            // Only one of the two scroll views is active at a time; a MemMainTab value outside the
            // two cases changes neither.
            switch (MemMainTab)
            {
                case MainTabState.Mercenary:
                    MemSoldierScroll.gameObject.SetActive(true);
                    MemItemScroll.gameObject.SetActive(false);
                    break;

                case MainTabState.Equip:
                    MemSoldierScroll.gameObject.SetActive(false);
                    MemItemScroll.gameObject.SetActive(true);
                    break;
            }
        }

        /// <summary>
        /// Public overload that shows or hides the mercenary scroll together with the category
        /// buttons; the item scroll is left as it is.
        /// </summary>
        public void SetActiveScroll(bool state_)
        {
            MemSoldierScroll.gameObject.SetActive(state_);
            MemCategoryMain.SetActive(state_);
        }

        /// <summary>
        /// 스크린에 보이는 부분 설정.
        /// </summary>
        private void SetScreenActive()
        {
            // Only changes what is shown; the rows for both tabs were already built by
            // RenewalData, so a tab switch needs no rebuild.
            SetCollectionCount();
            SetStateTab();
            SetActiveScroll();
            InitScrollBarValue();

            switch (MemMainTab)
            {
                case MainTabState.Mercenary:
                    MemInfoText.text = COtherGameTextXml.GetInstance.GetGameTextData(651);          //설명 텍스트 '획득한 용병의 모습이 표시된다.'
                    // The category buttons filter mercenaries only, so they are hidden on the
                    // equipment tab.
                    MemCategoryMain.SetActive(true);
                    break;

                case MainTabState.Equip:
                    MemInfoText.text = COtherGameTextXml.GetInstance.GetGameTextData(650);      //설명 텍스트 '획득한 부품/칩의 능력이 표시된다.'
                    MemCategoryMain.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// 카테고리 선택시 발생.
        /// </summary>
        private void DelegateEventCategory(GameObject obj_, System.Object para_)
        {
            // The button index is cast straight to the enum; InitData pairs eCharAttribute.ALL
            // with button 0, so this mapping only lines up if ALL has value 0.
            eCharAttribute index = (eCharAttribute)(int)para_;

            // Clicking the category that is already selected returns before any rebuild.
            if (MemMercenaryTab == index)
                return;

            MemMercenaryTab = index;

            // Only the mercenary rows are cleared and rebuilt; the equipment rows are untouched.
            MemScreenSoldierData.Clear();
            if (MemSoldierScroll != null)
                MemSoldierScroll.RemoveAll();

            SetScrollMercenaryData();
            InsertMercenaryScrollData();

            SetStateCategory();
            InitScrollBarValue();
        }

        /// <summary>
        /// Rebuilds and reinserts the equipment rows from the manager; neither parameter is read.
        /// </summary>
        private void DelegateEventSubCategory(GameObject obj_, System.Object para_)
        {
            MemScreenItemData.Clear();
            if (MemItemScroll != null)
                MemItemScroll.RemoveAll();

            SetScrollEquipData();
            InsertEquipScrollData();

            InitScrollBarValue();
        }

        /// <summary>
        /// Always writes a value that differs from the current one when that is 0 or 0.01: 0
        /// becomes 0.01, 0.01 becomes 0, and 0.5 becomes 0.
        /// </summary>
        private void InitScrollBarValue()
        {
            float fValue = MemScrollBar.value;
            
            if (fValue < 0.01f)
            {
                MemScrollBar.value = 0.01f;
            }
            else
            {
                MemScrollBar.value = 0f;
            }
        }

        /// <summary>
        /// 탭선택시 발생.
        /// </summary>
        private void DelegateEventTab(GameObject obj_, System.Object para_)
        {
            // The parameter set in Init is tab index + 1, matching the enum values.
            MainTabState index = (MainTabState)(int)para_;

            if (MemMainTab == index)
                return;

            MemMainTab = index;
            SetScreenActive();
        }

        private void DelegateClose(GameObject obj_, System.Object data_)
        {
            Close();
        }

        /// <summary>
        /// The ALL case appends groups A to D in that order, each with its own header row; a single
        /// group appends only its own rows.
        /// </summary>
        private void SetScrollMercenaryData()
        {
            switch (MemMercenaryTab)
            {
                case eCharAttribute.ALL:
                    AddScrollMercenaryData(CMercenaryCollectionDataManager.GetInstance.MemCollectionGroupA);
                    AddScrollMercenaryData(CMercenaryCollectionDataManager.GetInstance.MemCollectionGroupB);
                    AddScrollMercenaryData(CMercenaryCollectionDataManager.GetInstance.MemCollectionGroupC);
                    AddScrollMercenaryData(CMercenaryCollectionDataManager.GetInstance.MemCollectionGroupD);
                    break;

                case eCharAttribute.GROUP_A:
                    AddScrollMercenaryData(CMercenaryCollectionDataManager.GetInstance.MemCollectionGroupA);
                    break;

                case eCharAttribute.GROUP_B:
                    AddScrollMercenaryData(CMercenaryCollectionDataManager.GetInstance.MemCollectionGroupB);
                    break;

                case eCharAttribute.GROUP_C:
                    AddScrollMercenaryData(CMercenaryCollectionDataManager.GetInstance.MemCollectionGroupC);
                    break;

                case eCharAttribute.GROUP_D:
                    AddScrollMercenaryData(CMercenaryCollectionDataManager.GetInstance.MemCollectionGroupD);
                    break;
            }
        }

        private void SetScrollEquipData()
        {
            // Equipment has one flat list, title entries included, which AddScrollEquipData splits
            // into rows.
            AddScrollEquipData(CEquipCollectionDataManager.GetInstance.MemCollectionGroup);
        }

        /// <summary>
        /// 용병 데이터 삽입.
        /// </summary>
        private void AddScrollMercenaryData(List<MercenaryCollectionData> data_)
        {
            // A null or empty group adds no rows, not even a header.
            if (null == data_)
                return;

            if (data_.Count < 1)
                return;

            string titleName = string.Empty;

            // The header title comes from the group of the first entry, so each list passed in is
            // expected to hold a single group.
            switch (data_[0].Group)
            {
                case eCharAttribute.GROUP_A:
                    titleName = COtherGameTextXml.GetInstance.GetGameTextData(1657);         //A그룹 용병 : 가브리엘.
                    break;

                case eCharAttribute.GROUP_B:
                    titleName = COtherGameTextXml.GetInstance.GetGameTextData(1633);         //B그룹 용병 : 마가지죠.
                    break;

                case eCharAttribute.GROUP_C:
                    titleName = COtherGameTextXml.GetInstance.GetGameTextData(1685);         //C그룹 용병 : 서양갑주
                    break;

                case eCharAttribute.GROUP_D:
                    titleName = COtherGameTextXml.GetInstance.GetGameTextData(2098);
                    break;
            }

            int countMyCollection = 0;
            for (int index = 0; index < data_.Count; index++)
            {
                //수집한 경우 : 수집됨 - 1, 수집안됨 - 0, 수집/비수집 - 2
                if (data_[index].Insert == '1')
                    countMyCollection++;
            }


            // The header is a fresh object carrying only TitleName and TitleCount; 4 of 12
            // collected gives "[9AFF40]4[FFFFFF] / 12".
            MercenaryCollectionData data = new MercenaryCollectionData();
            data.TitleName = titleName;
            data.TitleCount = "[9AFF40]" + countMyCollection + "[FFFFFF] / " + data_.Count;

            var addData = new List<MercenaryCollectionData>();

            addData.Add(data);
            MemScreenSoldierData.Add(addData);

            // Splits the group into rows of 11: 25 entries give rows of 11, 11 and 3, so with the
            // header the group adds 4 lists. The inner break stops at the end of the data, so the
            // last row may be short.
            for (int index = 0; index < data_.Count; )
            {
                List<MercenaryCollectionData> list_ = new List<MercenaryCollectionData>();

                for (int i = 0; i < 11; i++)
                {
                    // Clears TitleName on the manager's own entries, so member rows never carry a
                    // header title.
                    data_[index].TitleName = string.Empty;
                    list_.Add(data_[index]);

                    index++;

                    if (index == data_.Count)
                        break;
                }

                MemScreenSoldierData.Add(list_);
            }
        }

        private void AddScrollEquipData(List<EquipCollectionData> data_)
        {
            if (null == data_)
                return;

            if (data_.Count < 1)
                return;

            // The list is flat: an entry with a non-empty MemTitleName is a title followed by its
            // members; index advances by one for a title and by the row length for members.
            for (int index = 0; index < data_.Count; )
            {
                if (data_[index].MemTitleName != null && !data_[index].MemTitleName.Equals(String.Empty))
                {
                    int countMyCollection = 0;

                    // Counts collected members among the MemTitleCountMax entries right after the
                    // title; a title at index 0 with max 3 checks indices 1 to 3, so the list must
                    // hold that many entries after it.
                    for (int i = index + 1; i < index + Convert.ToInt32(data_[index].MemTitleCountMax) + 1; i++)
                    {
                        //수집한 경우 : 수집됨 - 1, 수집안됨 - 0, 수집/비수집 - 2
                        if (data_[i].MemInsert == '1')
                            countMyCollection++;
                    }

                    // The summary is a separate object, so setting MemTitleCount on it leaves the
                    // manager's title entry alone; UpdateEquipRewardState later finds this row by
                    // the copied MemPK.
                    EquipCollectionData data_2 = new EquipCollectionData();
                    data_2.MemPK = data_[index].MemPK;
                    data_2.MemState = data_[index].MemState;
                    data_2.MemTitleName = data_[index].MemTitleName;

                    data_2.MemTitleCount = countMyCollection;
                    data_2.MemTitleCountMax = data_[index].MemTitleCountMax;
                    data_2.MemRewardCount = data_[index].MemRewardCount;
                    data_2.MemRewardIconNum = data_[index].MemRewardIconNum;

                    List<EquipCollectionData> list_ = new List<EquipCollectionData>();
                    list_.Add(data_2);
                    MemScreenItemData.Add(list_);

                    index += 1;
                }
                else
                {
                    // The row length comes from MemTitleCountMax of the first member entry, not of
                    // the title; the loop stops early at the end of the list.
                    int tempIndex = index;

                    List<EquipCollectionData> list_ = new List<EquipCollectionData>();
                    for (int i = 0; i < data_[tempIndex].MemTitleCountMax; i++)
                    {
                        // Member entries have their MemTitleName emptied in the manager's own
                        // list.
                        data_[index].MemTitleName = String.Empty;
                        list_.Add(data_[index]);

                        index++;

                        if (index == data_.Count)
                            break;
                    }

                    MemScreenItemData.Add(list_);
                }
            }
        }

        private void InsertMercenaryScrollData()
        {
            // Both the row count and the item callback read MemScreenSoldierData, so the rows must
            // be built before this runs.
            MemSoldierScroll.RemoveAll();

            var dataCount = MemScreenSoldierData.Count;

            // With no rows the scroll is left empty and not initialised.
            if (dataCount == 0)
                return;

            // The callback hands row number index to the prefab on the scroll item, passing this
            // window along with the row.
            MemSoldierScroll.Init(dataCount, delegate(UIListItem item, int index)
            {
                (item.Target.GetComponent<ScrollList.CollectionSoldierPrefab>()).Init(this, MemScreenSoldierData[index]);
            });
            MemSoldierScroll.SetDragAmount(0f, 0f, false);
        }

        private void InsertEquipScrollData()
        {
            // Same steps as InsertMercenaryScrollData, for the equipment rows and the item scroll.
            MemItemScroll.RemoveAll();

            var dataCount = MemScreenItemData.Count;

            if (dataCount == 0)
                return;

            MemItemScroll.Init(dataCount, delegate(UIListItem item, int index)
            {
                (item.Target.GetComponent<ScrollList.CollectionItemPrefab>()).Init(this, MemScreenItemData[index]);
            });
            MemItemScroll.SetDragAmount(0f, 0f, false);
        }

        //용병 팝업에 보낼 데이터 - 용병
        public void SendPopupSoldierData(MercenaryCollectionData data_)
        {
            // The New mark is removed and the badges refreshed before the popup is filled and
            // opened, so the tab's count drops as soon as an entry is viewed.
            CMercenaryCollectionDataManager.GetInstance.MercenaryNewDelete(data_);
            InitNewState();
            MemPopUpManager.InsertSoldierData(data_);
            CNGUIMngr.GetInstance.OpenGUI("SoldierCollection_LobbyWin");            
        }

        //용병 팝업에 보낼 데이터 - 장비
        public void SendPopupItemData(EquipCollectionData data_)
        {
            // Same order as SendPopupSoldierData, for an equipment entry.
            CEquipCollectionDataManager.GetInstance.ItemNewDelete(data_);
            InitNewState();
            MemPopUpManager.InsertItemData(data_);
            CNGUIMngr.GetInstance.OpenGUI("SoldierCollection_LobbyWin");           
        }

        /// <summary>
        /// Updates reward state in two places: the stored summary row whose first entry has MemPK
        /// equal to pk_, and the live scroll item whose MemServerRewardPK matches; each loop stops
        /// at its first match.
        /// </summary>
        public void UpdateEquipRewardState(ulong pk_, byte state_)
        {
            for (int i = 0; i < MemScreenItemData.Count; i++)
            {
                if (null == MemScreenItemData[i])
                    continue;

                if (null == MemScreenItemData[i][0])
                    continue;

                if (MemScreenItemData[i][0].MemPK != pk_)
                    continue;

                MemScreenItemData[i][0].MemState = state_;
                break;
            }


            // Scroll items without a CollectionItemPrefab are skipped.
            for (int i = 0; i < MemItemScroll.List.Count; i++)
            {
                ScrollList.CollectionItemPrefab prefab = MemItemScroll.List[i].Target.GetComponent<ScrollList.CollectionItemPrefab>();

                if (null == prefab)
                    continue;

                if (prefab.MemServerRewardPK != pk_)
                    continue;

                prefab.UpdateDataReward(state_);
                break;
            }
        }

        /// <summary>
        /// Values start at 1 to match the tab parameters, index + 1, set in Init.
        /// </summary>
        private enum MainTabState
        {
            Mercenary = 1,
            Equip,
        }

        private struct TabGroup
        {
            public UIToggle Tab_Toggle;     //탭
            public UIButton Tab_Btn;        //탭 버튼
            public GameObject Label;        //탭 라벨
            public GameObject Gra;          //탭 그라디언트
            public GameObject New;          //New
            public UILabel NewText;         //New 갯수.
        }
  
        /// <summary>
        /// Reloads equipment data and rebuilds MemScreenItemData; the item scroll is not
        /// reinitialised here, since only InsertEquipScrollData hands rows to it. Returns false on
        /// every call.
        /// </summary>
        public override bool SetChangeLanguage()
        {
            CEquipCollectionDataManager.GetInstance.LoadCollectionEquipData();
            MemScreenItemData.Clear();
            SetScrollEquipData();
            return false;
        }
    }
}
