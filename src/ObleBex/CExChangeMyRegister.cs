using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using AsyncSocketSampleApp;

namespace ObleBex
{
    public class CExChangeMyRegister
    {
        enum CHARACTER_JOB
        {
            Warrior = 1,
            Mage = 2,
            Archer = 3,
            Thief = 4,
            All = 100
        }
        enum SALE_STATE
        {
            Ing = 1,        // 진행중
            Success = 2,    // 판매성공
            All = 100,       // 전부선택
        }

        /// <summary>
        /// Current sale-state filter; SetFilterSaleData compares its numeric value, cast to byte,
        /// with each entry's salestate_.
        /// </summary>
        private SALE_STATE MemSale_State;
        /// <summary>
        /// Current job filter; SetScrollDataInfo turns its numeric value into a string and looks
        /// for it inside each item's job code.
        /// </summary>
        private CHARACTER_JOB MemCategory_Job;

        //----참조만 하는 변수
        private CGUIExChange MemManager = null;

        //----완결성
        private UIButton MemF5Btn;
        private GameObject MemNotListText;      // 비어있습니다 텍스트

        private GameObject MemWin = null;
        private UIScrollView2 MemSaleScroll;         // 판매중인리스트 스크롤뷰
        private UIScrollView2 MemItemScroll;         // 인벤에있는 아이템 리스트 스크롤뷰

        /// <summary>
        /// Holds the same list object the caller passed to SetSaleData, not a copy, so
        /// SaleScrollRelese clearing it also empties the caller's list.
        /// </summary>
        List<_stExchangeItem_Info> MemSaleItemData = null;          // 내가 판매하는 아이템 리스트
        /// <summary>
        /// Must be created by InitData before SetSaleData or SetFilterSaleData run, because both
        /// call Clear on it without a null check.
        /// </summary>
        List<_stExchangeItem_Info> MemFilterSaleItemData = null;    // 판매중인 리스트 필터 검색한 결과 리스트
        List<COwnItem> MemInvenItemData = null;                     // 인벤토리 아이템 리스트

        /// <summary>
        /// Number of three-item rows the filtered inventory needs, rounded up; SetInvenScrollData
        /// pads the view with empty rows beyond this count.
        /// </summary>
        int MemDataCount = 0;                                   // 스크롤 슬롯위치
        GameObject MemNotinvenText = null;
        /// <summary>
        /// Number of rows the sale scroll was last built with; ReceiveDropData compares a new
        /// filter result against it to decide between reselecting and rebuilding.
        /// </summary>
        int saveCount = 0;

        /// <summary>
        /// Item last passed to SaveItemData; SendClickItemData forwards it to the manager together
        /// with the price values.
        /// </summary>
        COwnItem MemTempItemData = null;

        private Transform[] MemArryListVec = new Transform[2];

        //확장성
        private UIButton[] MemArryList = new UIButton[2];
        private UIButton[] MemCategoryBtn = new UIButton[2];
        private UILabel[] MemCategoryText = new UILabel[2];

        /// <summary>
        /// Finds every child widget by fixed path under win_, so a renamed or moved child makes
        /// Find return null and the following GetComponent call fails.
        /// </summary>
        public void Init(CGUIExChange mng_, Transform win_)
        {
            MemManager = mng_;

            MemWin = win_.gameObject;
            MemF5Btn = win_.Find("Btn_F5").GetComponent<UIButton>();
            MemNotListText = win_.Find("BG1/NullText").gameObject;

            UIEventListener.Get(MemF5Btn.gameObject).onClick = F5Click;

            for (int i = 0; i < 2; i++)        // 개수로 들어갈수있도록 조절
            {
                // The two category groups are CT_01 and CT_02; they are looked up by string
                // concatenation, so the loop bound must match the number of groups in the window.
                MemArryListVec[i] = win_.Find("Category_Main/CT_0" + (i + 1));
                MemArryList[i] = win_.Find("Category_Main/CT_0" + (i + 1) + "/Button").GetComponent<UIButton>();
                MemCategoryBtn[i] = win_.Find("Category_Main/CT_0" + (i + 1) + "/Button_Text").GetComponent<UIButton>();
                MemCategoryText[i] = win_.Find("Category_Main/CT_0" + (i + 1) + "/Button_Text/Label").GetComponent<UILabel>();           // 처음에 보여줄 텍스트
                UIEventListener.Get(MemCategoryBtn[i].gameObject).onClick = MemManager.ClickEventCategory;          // 클릭했을때 따로처리

                // Category buttons carry the ids 5 and 6; every method that takes a category
                // number subtracts 5 to reach array index 0 or 1.
                UIEventListener.Get(MemCategoryBtn[i].gameObject).parameter = (CGUIExChange.CATEGORY_CLICK)(i + 5);       // 숫자를 넘겨줌
            }

            MemSaleScroll = win_.Find("SaleList/SaleScroll").GetComponent<UIScrollView2>();
            MemItemScroll = win_.Find("ItemList/Scroll").GetComponent<UIScrollView2>();

            MemNotinvenText = win_.Find("NotinvenText").gameObject;
        }

        public void ActiveOnOff(bool state_)
        {
            MemWin.SetActive(state_);
        }
        /// <summary>
        /// Resets both filters to All and the labels to their default texts, and empties both
        /// scroll views; the empty-list text stays visible until a sale list is built.
        /// </summary>
        public void InitCategory()
        {
            MemSale_State = SALE_STATE.All;
            MemCategory_Job = CHARACTER_JOB.All;

            MemCategoryText[0].text = COtherGameTextXml.GetInstance.GetGameTextData(1563);
            MemCategoryText[1].text = COtherGameTextXml.GetInstance.GetGameTextData(1555);

            MemSaleScroll.RemoveAll();
            MemItemScroll.RemoveAll();

            NotListTextOnOff(true);
        }

        public void InitData()
        {
            MemFilterSaleItemData = new List<_stExchangeItem_Info>();
        }

        /// <summary>
        /// Nulls both sale lists after clearing them, so InitData and a fresh SetSaleData call are
        /// needed before any filtering or SendClickItemData runs again.
        /// </summary>
        public void SaleScrollRelese()
        {
            MemSaleScroll.RemoveAll();

            if (null != MemFilterSaleItemData)
            {
                MemFilterSaleItemData.Clear();
            }
            if (null != MemSaleItemData)
            {
                MemSaleItemData.Clear();
            }
            MemFilterSaleItemData = null;
            MemSaleItemData = null;
        }
        /// <summary>
        /// Releases the inventory list as well and then reuses SaleScrollRelese for the sale-side
        /// data.
        /// </summary>
        public void Relese()
        {
            MemSaleScroll.RemoveAll();
            MemItemScroll.RemoveAll();

            if (null != MemInvenItemData)
            {
                MemInvenItemData.Clear();
            }
            MemInvenItemData = null;

            SaleScrollRelese();
        }

        // 드롭박스에서 뽑아온 데이터 색인으로 찾기
        public void SetCategory(CGUIExChange.CATEGORY_CLICK category_, int drop_)
        {
            // drop_ is cast straight to the enum, so dropdown values must equal the enum values
            // (1, 2 or 100 for sale state; 1 to 4 or 100 for job); other values leave a state no
            // filter branch expects.
            switch (category_)
            {
                case CGUIExChange.CATEGORY_CLICK.MySaleState:
                    MemSale_State = (SALE_STATE)drop_;
                    break;
                case CGUIExChange.CATEGORY_CLICK.MyInvenItem:
                    MemCategory_Job = (CHARACTER_JOB)drop_;
                    break;
            }
        }
        /// <summary>
        /// Resetting the categories first clears both views while the loading indicator is open and
        /// the manager is asked for the sale list.
        /// </summary>
        private void F5Click(GameObject obj_, object data_)
        {
            InitCategory();
            CNGUIMngr.GetInstance.OpenSmallLoad();
            MemManager.REQSaleDataList();

            CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0007");

        }
        public void ReceiveDropData(int category_, string name_)
        {
            // category_ must be 5 or 6; any other value indexes outside the two-element label
            // array.
            MemCategoryText[category_ - 5].text = name_;

            if (category_ == 5)
            {
                int iCount = SetFilterSaleData();
                // If the filter now yields fewer entries than the current view, only the count is
                // updated and the view is reselected; otherwise the whole sale scroll is rebuilt.
                if (saveCount > iCount)
                {
                    saveCount = iCount;
                    MemSaleScroll.ReSelectData(iCount);
                }
                else
                    SetSaleScrollData();
            }
            else
            {
                // The inventory branch repeats SetInvenData but reselects the existing scroll
                // instead of reinitialising it, still keeping at least four rows.
                SetScrollDataInfo();
                if (MemInvenItemData.Count > 0)
                {
                    MemNotinvenText.SetActive(false);
                    MemItemScroll.gameObject.SetActive(true);
                    int iCount = MemDataCount;
                    if (MemDataCount < 4)
                        iCount = 4;
                    MemItemScroll.ReSelectData(iCount);
                }
                else
                {
                    MemNotinvenText.SetActive(true);
                    MemItemScroll.gameObject.SetActive(false);
                }
            }


        }
        /// <summary>
        /// Converts an end time in seconds, counted from a fixed base moment, into the time left
        /// from now as "hours,minutes,seconds".
        /// </summary>
        private string PointTimer(long time_)
        {
            DateTime cTime = new DateTime(1970, 1, 1, 9, 0, 0);

            cTime = cTime.AddSeconds(time_);
            TimeSpan rTime = cTime.Subtract(DateTime.Now);

            UInt64 MSec = (UInt64)(rTime.TotalSeconds * 1000);
            // If the Int64 view of the millisecond count is not positive, the string "2" is
            // returned instead of a time.
            if ((Int64)MSec <= 0)
                return "2";

            UInt64 Day = 0;
            UInt64 Hour = 0;
            UInt64 Min = 0;
            UInt64 Sec = 0;
            Day = MSec;
            UInt64 seconds = Day / 1000;
            Sec = seconds % 60;
            Min = (seconds / 60) % 60;
            // Hours are not wrapped into days; for example, 3725 seconds left gives 3725 % 60 = 5,
            // (3725 / 60) % 60 = 2, 3725 / 3600 = 1, so the result is "1,2,5".
            Hour = ((seconds / 60) / 60);

            return Hour + "," + Min + "," + Sec;
        }

        // 서버에서 받아온 아이템 리스트정보 저장
        public void SetSaleData(List<_stExchangeItem_Info> list_)
        {
            MemSaleItemData = list_;

            // Every entry runs CheckDataChange before anything is copied into the filtered list or
            // shown.
            SetCheckChange();

            // A new list is shown in the order received, ignoring the current sale-state filter;
            // the filter is applied only when the dropdown changes.
            SetNewestSaleData();
            SetSaleScrollData();
        }

        private void SetCheckChange()
        {
            for (int i = 0; i < MemSaleItemData.Count; i++)
            {
                MemSaleItemData[i].CheckDataChange();
            }
        }

        // 필터에 맞는 아이템 찾기
        public int SetFilterSaleData()
        {
            // Rebuilds the filtered list from the full sale list each time and returns its size;
            // MemSaleItemData must not be null.
            MemFilterSaleItemData.Clear();

            byte sale = (byte)MemSale_State;

            // All (100) matches no real salestate_ value, so it is handled by copying every entry
            // rather than by comparison.
            if (MemSale_State != SALE_STATE.All)
            {
                for (int i = 0; i < MemSaleItemData.Count; i++)
                {
                    if (MemSaleItemData[i].salestate_ == sale)
                    {
                        MemFilterSaleItemData.Add(MemSaleItemData[i]);
                    }
                }
            }
            else
            {
                for (int i = 0; i < MemSaleItemData.Count; i++)
                {
                    MemFilterSaleItemData.Add(MemSaleItemData[i]);
                }
            }

            return MemFilterSaleItemData.Count;
        }

        // 처음 받아온 최신순에 맞게 정렬
        public void SetNewestSaleData()
        {
            MemFilterSaleItemData.Clear();
            for (int i = 0; i < MemSaleItemData.Count; i++)
            {
                MemFilterSaleItemData.Add(MemSaleItemData[i]);
            }
        }

        // 판매중인 아이템 스크롤에 세팅
        private void SetSaleScrollData()
        {
            // saveCount is updated even for an empty list, and the empty-list text is toggled
            // before the early return so an empty result still shows it.
            MemSaleScroll.RemoveAll();
            int iCount = MemFilterSaleItemData.Count;
            saveCount = iCount;
            if (iCount > 0)
            {
                NotListTextOnOff(false);
            }
            else
            {
                NotListTextOnOff(true);
            }

            if (iCount == 0) return;

            MemSaleScroll.Init(iCount, (item, index) =>
            {
                ScrollList.CExChangeMySalePrefab script = item.Target.GetComponent<ScrollList.CExChangeMySalePrefab>();
                // The scroll asks for rows by index as they come into view; index is used directly
                // on the filtered list, so that list must not change size while this view is
                // alive.
                script.Init(this, MemFilterSaleItemData[index]);
            }
            );

            MemSaleScroll.SetDragAmount(0f, 0f);
        }

        // 클릭했을때 인벤토리 초기화
        public void SetInvenData()
        {
            // The view is initialised with at least four rows so the grid looks full; with two
            // matching items MemDataCount is 1 and rows 1 to 3 are empty.
            SetScrollDataInfo();
            if (MemInvenItemData.Count > 0)
            {
                MemNotinvenText.SetActive(false);
                MemItemScroll.gameObject.SetActive(true);
                int iCount = MemDataCount;
                if (MemDataCount < 4)
                    iCount = 4;
                SetInvenScrollData(iCount);
            }
            else
            {
                MemNotinvenText.SetActive(true);

                MemItemScroll.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Rebuilds the inventory candidate list from scratch: equipment only, enchant slot of at
        /// least 5, weapon or armour type, not among the player's equipped items, and matching the
        /// job filter.
        /// </summary>
        private void SetScrollDataInfo()
        {
            int iJobCode = (int)MemCategory_Job;
            string cJobCode = iJobCode.ToString();

            MemInvenItemData = new List<COwnItem>();
            CInventoryData cInven = CInventoryManager.GetInstance.MemInven;
            foreach (KeyValuePair<uint, COwnItem> itr_item in cInven.MemInven)
            {
                CBaseItem tempItem = itr_item.Value.MemBaseItem;
                CEquipItem equipitem = tempItem as CEquipItem;
                if (null == equipitem)
                    continue;

                if (itr_item.Value.MemEnchantSlot < 5)
                    continue;

                if (equipitem.MemEquipType != CBaseItem.eEquipType.WEAPON && equipitem.MemEquipType != CBaseItem.eEquipType.ARMOR)
                    continue;

                bool eEquld = false;
                // An item counts as equipped when its item index matches any entry in the player's
                // equip data; such items are skipped.
                foreach (_stItemData item in CPlayerManager.GetInstance.MyPlayerData.equipData)
                {
                    if (item.itemindex_ == itr_item.Value.MemItemIndex)
                    {
                        eEquld = true;
                        break;
                    }
                }

                if (eEquld)
                    continue;

                if (MemCategory_Job == CHARACTER_JOB.All)
                    MemInvenItemData.Add(itr_item.Value);
                else
                {
                    // This is a substring test on the job code string, not a numeric comparison.
                    if (itr_item.Value.MemBaseItem.MemJobCode.Contains(cJobCode))
                    {
                        MemInvenItemData.Add(itr_item.Value);
                    }
                }
            }

            // Rows of three, rounded up: seven items give 7 / 3 = 2 and a remainder of 1, so three
            // rows.
            MemDataCount = MemInvenItemData.Count / 3;         // 넣어줄 인벤현황 아이템목록의 갯수를 구함
            if (MemInvenItemData.Count % 3 != 0)          // 인벤 아이템 : 나머지가 0이 아니면 + 1 해줘서 넘어가지 않도록 조치
                MemDataCount++;

            // The list is sorted after the row count is taken; sorting does not change the count,
            // and rows are cut from the sorted order.
            MemInvenItemData.Sort(new Sort_InvenList());
        }

        // 인벤데이터를 3개씩 끊어서 보내줌
        private List<COwnItem> GetInsertScrollData(int index_)
        {
            List<COwnItem> temp = new List<COwnItem>();          // 먼저 3개씩 끊어준 뒤 리턴해줌
            // Returns the slice for row index_: with seven items, row 1 holds items 3 to 5 and row
            // 2 holds only item 6.
            for (int i = (index_ * 3); i < MemInvenItemData.Count; i++)     //  N * 열(열 = 총 3개) 즉 인벤데이터의 3개만큼을 temp에 저장하는 과정
            {
                if ((index_ * 3) + 3 <= i)
                    break;

                temp.Add(MemInvenItemData[i]);
            }

            return temp;
        }

        // 인벤토리 스크롤 세팅
        public void SetInvenScrollData(int iCount_)
        {
            MemItemScroll.RemoveAll();
            MemItemScroll.Init(iCount_, (item, index) =>
            {
                ScrollList.CExChangeMyInvenPrefab script = item.Target.GetComponent<ScrollList.CExChangeMyInvenPrefab>();
                // Rows past the real row count get an empty list, so padded rows show empty slots
                // instead of indexing past the data.
                if (MemDataCount <= index)           // 검사 끝난 아이템데이터 갯수보다 슬롯번호가 크다면 
                {
                    script.Init(this, new List<COwnItem>());
                    return;
                }
                script.Init(this, GetInsertScrollData(index));          // 아니면 화면에 보여줄 데이타를 집어넣어주기 함수
            }
            );

            MemItemScroll.SetDragAmount(0f, 0f);
        }

        public CGUIExChange GetMamanger()
        {
            return MemManager;
        }
        /// <summary>
        /// num_ is a category id of 5 or 6, mapped to label index 0 or 1.
        /// </summary>
        public string GetCategoryName(int num_)
        {
            return MemCategoryText[num_ - 5].text;
        }
        public GameObject GetDropBoxVec(int num_)
        {
            return MemArryListVec[num_ - 5].gameObject;
        }
        /// <summary>
        /// Category 5 has three choices, matching the three sale-state values, and category 6 has
        /// five, matching the four jobs plus All; other ids return 0.
        /// </summary>
        public int GetDropBoxCount(int num_)
        {
            switch (num_ - 5)
            {
                case 0:
                    return 3;
                case 1:
                    return 5;
                default:
                    return 0;
            }
        }
        private void NotListTextOnOff(bool state_)
        {
            MemNotListText.SetActive(state_);
        }

        public void SaveItemData(COwnItem item_)
        {
            // The item is stored before the equipment check, so a non-equipment item still becomes
            // the pending item even though no price request is sent.
            MemTempItemData = item_;

            CBaseItem tempItem = MemTempItemData.MemBaseItem;
            CEquipItem equipitem = tempItem as CEquipItem;
            if (null == equipitem)          // 인벤 데이터에서 장비 아이템만 검출을 해내기 떄문에
            {
                return;                     // 현재 아이템이 소비아이템이라면 돌아오는 값은 널일 수 밖에 없음.  때문에 널이면 그냥 돌아감                
            }
            // Byte.Parse requires the job code to be a plain number from 0 to 255, or it throws.
            FrmClient.GetInstance.MarketItemPrice((byte)MemTempItemData.MemBaseItem.MemItemCode, System.Byte.Parse(tempItem.MemJobCode), MemTempItemData.MemGrade, (byte)equipitem.MemEquipStats.MemGrade, (byte)MemTempItemData.MemEnchantSlot);
        }

        public void SendClickItemData(uint low_, uint high_)
        {
            COwnItem cItemData = MemTempItemData;

            // Registration is refused with a popup once the current sale list holds ten or more
            // entries; MemSaleItemData must have been set by SetSaleData first.
            if (MemSaleItemData.Count >= 10)
            {
                CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK,
                    COtherGameTextXml.GetInstance.GetGameTextData(1583),
                    COtherGameTextXml.GetInstance.GetGameTextData(1029),
                    COtherGameTextXml.GetInstance.GetGameTextData(1533));
            }
            else
                MemManager.RecieveClickMyInvenItem(cItemData, low_, high_);
        }
    }

    /// <summary>
    /// Orders market entries by rank, then grade, then enchant in the direction chosen by the
    /// constructor, then by name, then by price with higher prices first.
    /// </summary>
    public class Sort_BuyList : IComparer, IComparer<_stExchangeItem_Info>
    {
        private int DataA;
        private int DataB;
        private int MoneyA;
        private int MoneyB;

        private int Asc_A = 1;
        private int Asc_B = -1;
        private int Desc_A = -1;
        private int Desc_B = 1;

        public Sort_BuyList(int state_)
        {
            // A state other than 1 or 2 leaves DataA and DataB at 0, so rank, grade and enchant
            // differences are reported as ties.
            switch (state_)
            {
                case 1:
                    DataA = Asc_A;
                    DataB = Asc_B;
                    break;
                case 2:
                    DataA = Desc_A;
                    DataB = Desc_B;
                    break;
            }

            MoneyA = Desc_A;
            MoneyB = Desc_B;
        }

        public int Compare(_stExchangeItem_Info x, _stExchangeItem_Info y)
        {
            if (x.rank > y.rank)
                return DataA;
            if (x.rank < y.rank)
                return DataB;
            if (x.grade > y.grade)
                return DataA;
            if (x.grade < y.grade)
                return DataB;
            if (x.enchant > y.enchant)
                return DataA;
            if (x.enchant < y.enchant)
                return DataB;
            // Name order is used only when CompareTo returns exactly 1 or -1; any other result
            // falls through to the price comparison.
            if (x.itemname.CompareTo(y.itemname) == 1)
                return 1;
            if (x.itemname.CompareTo(y.itemname) == -1)
                return -1;
            if (x.saleprice_ > y.saleprice_)
                return MoneyA;
            if (x.saleprice_ < y.saleprice_)
                return MoneyB;

            // Entries equal on every key return 1 rather than 0.
            return 1;

        }
        public int Compare(object x, object y)
        {
            // The non-generic overload swaps the arguments, so sorting through IComparer gives the
            // reverse of sorting through IComparer of the entry type.
            return Compare((_stExchangeItem_Info)y, (_stExchangeItem_Info)x);
        }
    }
    /// <summary>
    /// Same idea as Sort_BuyList, but price comes first in the chosen direction, and the other keys
    /// are fixed descending, with end time as the last key.
    /// </summary>
    public class Sort_BuyMoneyList : IComparer, IComparer<_stExchangeItem_Info>
    {
        private int DataA;
        private int DataB;
        private int MoneyA;
        private int MoneyB;

        private int Asc_A = 1;
        private int Asc_B = -1;
        private int Desc_A = -1;
        private int Desc_B = 1;

        public Sort_BuyMoneyList(int state_)
        {
            switch (state_)
            {
                case 1:
                    MoneyA = Asc_A;
                    MoneyB = Asc_B;
                    break;
                case 2:
                    MoneyA = Desc_A;
                    MoneyB = Desc_B;
                    break;
            }

            DataA = Desc_A;
            DataB = Desc_B;
        }

        public int Compare(_stExchangeItem_Info x, _stExchangeItem_Info y)
        {
            if (x.saleprice_ > y.saleprice_)
                return MoneyA;
            if (x.saleprice_ < y.saleprice_)
                return MoneyB;

            if (x.rank > y.rank)
                return DataA;
            if (x.rank < y.rank)
                return DataB;
            if (x.grade > y.grade)
                return DataA;
            if (x.grade < y.grade)
                return DataB;
            if (x.enchant > y.enchant)
                return DataA;
            if (x.enchant < y.enchant)
                return DataB;
            if (x.itemname.CompareTo(y.itemname) == 1)
                return 1;
            if (x.itemname.CompareTo(y.itemname) == -1)
                return -1;
            // End time is compared only after rank, grade, enchant and name are all tied.
            if (x.endtime_ > y.endtime_)
                return DataA;
            if (x.endtime_ < y.endtime_)
                return DataB;

            return 1;

        }
        public int Compare(object x, object y)
        {
            return Compare((_stExchangeItem_Info)y, (_stExchangeItem_Info)x);
        }
    }
    /// <summary>
    /// Sorts inventory items by equipment grade, highest first, then enchant slot, highest first,
    /// then equipment type and numeric job code in ascending order.
    /// </summary>
    public class Sort_InvenList : IComparer, IComparer<COwnItem>
    {
        public Sort_InvenList()
        {
        }
        public int Compare(COwnItem x, COwnItem y)
        {
            CBaseItem tempFirst = x.MemBaseItem;
            CEquipItem tempEquipFirst = tempFirst as CEquipItem;
            // A non-equipment first argument sorts after the other item; the second argument's
            // check mirrors this.
            if (null == tempEquipFirst)
                return 1;

            CBaseItem tempSecond = y.MemBaseItem;
            CEquipItem tempEquipSecond = tempSecond as CEquipItem;
            if (null == tempEquipSecond)
                return -1;

            if (tempEquipFirst.MemEquipStats.MemGrade > tempEquipSecond.MemEquipStats.MemGrade)
                return -1;
            if (tempEquipFirst.MemEquipStats.MemGrade < tempEquipSecond.MemEquipStats.MemGrade)
                return 1;

            if (x.MemEnchantSlot > y.MemEnchantSlot)
                return -1;
            if (x.MemEnchantSlot < y.MemEnchantSlot)
                return 1;

            if (tempEquipFirst.MemEquipType > tempEquipSecond.MemEquipType)
                return 1;
            if (tempEquipFirst.MemEquipType < tempEquipSecond.MemEquipType)
                return -1;

            // int.Parse throws if either job code is not a plain integer.
            if (int.Parse(tempFirst.MemJobCode) > int.Parse(tempSecond.MemJobCode))
                return 1;
            if (int.Parse(tempFirst.MemJobCode) < int.Parse(tempSecond.MemJobCode))
                return -1;

            return 1;

        }
        public int Compare(object x, object y)
        {
            // As in the other comparers, swapping the arguments makes non-generic sorts run in
            // reverse order.
            return Compare((COwnItem)y, (COwnItem)x);
        }
    }

}
