/*
 * Runs a five-tab shop window that lists items from the cash shop table, opens purchase
 * confirmations, and starts in-app purchases. Init wires the tab toggles once, and Open then picks
 * the starting tab from MemData. SetShopData rebuilds seven parallel lists filtered by tab and
 * cash event and hands them to the recycling scroll view, whose fill callback wires every bar's
 * button to BuyClick. On the cash tab, a purchase goes through CashOkDelegate, which arms
 * MemStateCashOk; Update polls CashOk each frame and fires the store purchase once the short delay
 * has passed. Close undoes the side effects of Open on the other windows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ObleBex
{
    public class CGUIShop : INGUIWin
    {
        /// <summary>
        /// Recycled list view; SetShopData empties it, then calls Init with the row count and a
        /// fill callback, so rows are built from the parallel lists at fill time.
        /// </summary>
        UIScrollView2 MemScroll;

        UISprite MemBG;
        UISprite MemBGTop;
        /// <summary>
        /// The current tab. ShopTabClick compares its int value with the tab's click parameter (1
        /// to 5), and SetShopData compares it as a uint with each item's MemShopTab, so both tests
        /// rely on the enum's numeric values.
        /// </summary>
        public eShopTabState MemShopState;
        /// <summary>
        /// Reset to NONE on every SetShopData call and set to CASHSHOP_CASHEVENT only when the cash
        /// tab is built while the billing event list holds EVENT_CASH_DOUBLE. BuyClick reads it to
        /// choose between an event popup and a direct purchase.
        /// </summary>
        public eCashEventType MemEventState;
        /// <summary>
        /// Computed by LuckySetting and passed to every bar in the fill callback, so a change shows
        /// only after the rows are filled again.
        /// </summary>
        public bool MemLuckyCheck = true;
        /// <summary>
        /// 캐릭터 교체창을 임시로 닫은 경우
        /// </summary>
        bool MemCharChangeCheck = false;
        /// <summary>
        /// Either the already registered SoldierCollection_LobbyWin instance or a new one that Init
        /// registers under that key.
        /// </summary>
        CGUISoldierInfoPopUp MemPopUpManager;

        /// <summary>
        /// The seven lists form one table: each Add in SetShopData appends to all seven together,
        /// so index i in every list describes the same row, and the fill callback reads them all by
        /// item.Index.
        /// </summary>
        private System.Collections.Generic.List<CBaseItem> MemItemList = new System.Collections.Generic.List<CBaseItem>();
        private System.Collections.Generic.List<uint> MemItemOption = new System.Collections.Generic.List<uint>();
        private System.Collections.Generic.List<int> MemItemCount = new System.Collections.Generic.List<int>();
        private System.Collections.Generic.List<string> MemExplan = new System.Collections.Generic.List<string>();
        private System.Collections.Generic.List<string> MemBonus = new System.Collections.Generic.List<string>();
        private System.Collections.Generic.List<uint> MemEventType = new System.Collections.Generic.List<uint>();
        private System.Collections.Generic.List<string> MemEventText = new System.Collections.Generic.List<string>();

        public bool MemBtnFlag = true;
        /// <summary>
        /// The three arrays are indexed by tab position 0 to 4, matching the objects Tab0 to Tab4
        /// found in Init.
        /// </summary>
        UIToggle[] MemShopTab = new UIToggle[5];
        UILabel[] MemTapText = new UILabel[5];
        GameObject[] MemBackGround = new GameObject[5];

        /// <summary>
        /// Count badge on the first tab; Tab1ActiveCheck toggles it and SetTab1NewVec moves it.
        /// </summary>
        GameObject MemTab1New;
        UILabel MemTab1NewCount;

        /// <summary>
        /// 결제 인증을 진행할 시각
        /// </summary>
        private System.DateTime MemStateCashTime;
        /// <summary>
        /// 결제 이벤트 타입
        /// </summary>
        private uint MemGuestProductName;
        /// <summary>
        /// 결제를 보낸 경우
        /// </summary>
        private int MemStateCashOk = 0; //0 - 활성화 전 1- 활성화 2 - 응답 대기

        /// <summary>
        /// Shop code for the pending purchase, set by CashOkDelegate. CashOk passes it minus one to
        /// InAppBuy, so a code of 5 becomes purchase index 4.
        /// </summary>
        private uint MemCashShopCode;

        /// <summary>
        /// Returns true on every call, with no work before loading.
        /// </summary>
        public override bool BeforeLoading()
        {
            return true;
        }
        /// <summary>
        /// Looks up every child component by hierarchy path, so Init must run before Open,
        /// SetShopData or ShopTabClick touch MemScroll, the tab arrays or the badge.
        /// </summary>
        public override void Init()
        {
            MemCharChangeCheck = false;
            GameObject uiCamera = GameObject.Find("Camera_2");

            MemBG = MemWin.transform.FindChild("Shop_Normal/BackGround/Images2").GetComponent<UISprite>();
            MemBGTop = MemWin.transform.FindChild("Shop_Normal/BackGround/BGTop").GetComponent<UISprite>();
            MemScroll = MemWin.transform.FindChild("Shop_Normal/ScrollGroup/scroll").GetComponent<UIScrollView2>();


            #region isSubWin
            // The registered popup is reused only when the key exists, its window object is alive
            // and it really is a CGUISoldierInfoPopUp; otherwise a new one is created and
            // registered as a centred sub-window.
            if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("SoldierCollection_LobbyWin") && null != CNGUIMngr.GetInstance.MemGUIList["SoldierCollection_LobbyWin"].MemWin && CNGUIMngr.GetInstance.MemGUIList["SoldierCollection_LobbyWin"] is CGUISoldierInfoPopUp)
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
            string[] tap_name = new string[]{
                "Shop_Normal/ScrollGroup/Tab0",
                "Shop_Normal/ScrollGroup/Tab1",
                "Shop_Normal/ScrollGroup/Tab2",
                "Shop_Normal/ScrollGroup/Tab3",
                "Shop_Normal/ScrollGroup/Tab4"
            };

            // Each tab's click parameter is its position plus one, so Tab0 carries 1 and Tab4
            // carries 5; ShopTabClick compares this value against the current state to ignore
            // repeated clicks.
            for (int i = 0; i < 5; i++)
            {
                MemShopTab[i] = MemWin.transform.FindChild(tap_name[i]).GetComponent<UIToggle>();
                MemTapText[i] = MemShopTab[i].transform.FindChild("Label").GetComponent<UILabel>();
                MemBackGround[i] = MemShopTab[i].transform.FindChild("Gradation").gameObject;
                UIEventListener.Get(MemShopTab[i].gameObject).onClick = ShopTabClick;
                UIEventListener.Get(MemShopTab[i].gameObject).parameter = i + 1;
            }


            // Tab captions come from the game text table by id, so changing a caption means
            // changing the table entry, not this code.
            MemTapText[0].text = COtherGameTextXml.GetInstance.GetGameTextData(1843);  //장비
            MemTapText[1].text = COtherGameTextXml.GetInstance.GetGameTextData(1844);  //아이템
            MemTapText[2].text = COtherGameTextXml.GetInstance.GetGameTextData(1845);  //티켓
            MemTapText[3].text = COtherGameTextXml.GetInstance.GetGameTextData(1846);  //골드
            MemTapText[4].text = COtherGameTextXml.GetInstance.GetGameTextData(1847);  //캐쉬

            // The badge and its count label live under Tab0, which is why SetTab1NewVec checks for
            // the name Tab0.
            MemTab1New = MemWin.transform.FindChild("Shop_Normal/ScrollGroup/Tab0/New_Count").gameObject;
            MemTab1NewCount = MemTab1New.transform.FindChild("Count").GetComponent<UILabel>();

            //행운
            LuckySetting();
        }
        /// <summary>
        /// Decides whether bars show the lucky state. If the player's MemLuckyOk is off, the check
        /// is off. A lucky time of 0 keeps the current check, and if the check is already false it
        /// also turns MemLuckyOk off, so later calls take the first early return. Any other time
        /// sets the check to whether that time has passed.
        /// </summary>
        private void LuckySetting()
        {
            if (!CPlayerManager.GetInstance.MyPlayerData.MemLuckyOk)
            {
                MemLuckyCheck = false;
                return;
            }

            // GetLuckyTime is read twice in this method, once here and once in the else branch.
            if (CPlayerManager.GetInstance.MyPlayerData.GetLuckyTime() == 0)
            {
                if (!MemLuckyCheck)
                {
                    CPlayerManager.GetInstance.MyPlayerData.MemLuckyOk = false;
                    return;
                }
                else if (CPlayerManager.GetInstance.MyPlayerData.MemLuckyOk)
                {
                    MemLuckyCheck = true;
                }
                else
                {
                    MemLuckyCheck = false;
                }
            }
            else
            {
                // PointTimer returns true once the stored time, shifted by MemCompTick, is at or
                // before now.
                MemLuckyCheck = PointTimer(CPlayerManager.GetInstance.MyPlayerData.GetLuckyTime());
            }
        }
        /// <summary>
        /// RGB Encoding
        /// </summary>
        /// <param name="Code_"></param>
        /// <returns></returns>
        public float EnCodingRGB(int Code_)
        {
            return (float)Code_ / 255f;
        }
        /// <summary>
        /// 해당 Tab에 그래디언트 표시
        /// </summary>
        /// <param name="indx_"></param>
        private void ShowTabGradation(int indx_)
        {
            for (int i = 0; i < 5; i++)
            {
                if (indx_ == i)
                {
                    MemBackGround[i].SetActive(true);
                    MemTapText[i].fontSize = 28;
                    MemTapText[i].color = new Color(EnCodingRGB(255), EnCodingRGB(226), EnCodingRGB(165));
                    MemTapText[i].transform.localPosition = new Vector3(MemTapText[i].transform.localPosition.x, 0, MemTapText[i].transform.localPosition.z);
                }
                else
                {
                    MemBackGround[i].SetActive(false);
                    MemTapText[i].fontSize = 26;
                    MemTapText[i].color = new Color(EnCodingRGB(111), EnCodingRGB(90), EnCodingRGB(72));
                    MemTapText[i].transform.localPosition = new Vector3(MemTapText[i].transform.localPosition.x, -5, MemTapText[i].transform.localPosition.z);
                }
            }
        }

        /// <summary>
        /// Runs every frame. CashOk returns at once unless a purchase is armed and its delay has
        /// passed, so the per-frame cost is two checks in the idle state.
        /// </summary>
        public override void Update()
        {
            CReceiptManager.GetInstance.IsCashDaleyTime();
            CashOk();
        }

        /// <summary>
        /// The count can only reach 1 here, and only when the lucky feature is on and its timer has
        /// passed. With nothing counted, the badge is hidden.
        /// </summary>
        public void Tab1ActiveCheck()
        {
            int nCount = 0;
            //행운
            if (CPlayerManager.GetInstance.MyPlayerData.MemLuckyOk &&
                PointTimer(CPlayerManager.GetInstance.MyPlayerData.GetLuckyTime()))
            {
                nCount++;
            }
            if (nCount > 0)
            {
                MemTab1New.SetActive(true);
                MemTab1NewCount.text = nCount.ToString();
            }
            else
            {
                MemTab1New.SetActive(false);
            }
        }
        /// <summary>
        /// The order matters: Tab1ActiveCheck must show or hide the badge before SetTab1NewVec
        /// runs, because that method returns early while the badge is inactive.
        /// </summary>
        public override void Open()
        {
            CReceiptManager.GetInstance.CheckFailReceipt();
            base.Open();
            Tab1ActiveCheck();
            SetTab1NewVec("Tab0");

            // An active character change window is hidden here, with its click state and temporary
            // index reset and the tooltip closed. The flag lets Close bring it back.
            if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("Char_ChangeWin") && null != CNGUIMngr.GetInstance.MemGUIList["Char_ChangeWin"].MemWin && CNGUIMngr.GetInstance.MemGUIList["Char_ChangeWin"].MemWin.activeInHierarchy)
            {
                (CNGUIMngr.GetInstance.MemGUIList["Char_ChangeWin"] as CUIChar_ChangeWin).MemclickCheck = false;
                (CNGUIMngr.GetInstance.MemGUIList["Char_ChangeWin"] as CUIChar_ChangeWin).MemtempIdx = -1;
                CToolTipManager.GetInstance.Close();
                CNGUIMngr.GetInstance.MemGUIList["Char_ChangeWin"].MemWin.SetActive(false);
                MemCharChangeCheck = true;
            }

            // In the Shop open mode, the panel is raised to depth 2 and the character model is
            // destroyed; Close sets the depth back to -2 in the same mode.
            if (CGUIInventoryMngr.GetInstance.MemShopOpenState == CGUIInventoryMngr.eShopOpenState.Shop)
            {
                MemWin.GetComponent<UIPanel>().depth = 2;
                CSoldierData.GetInstance.DestroyMyCharacterModel();
            }

            (CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).OpenPanel(
                COtherGameTextXml.GetInstance.GetGameTextData(1588),
                CloseDelegate, 50);

            // With no MemData the window opens on the equipment tab; otherwise MemData must box an
            // int tab value, since the unboxing cast throws InvalidCastException for, say, a boxed
            // long or string.
            if (MemData == null)
            {
                MemShopState = eShopTabState.MERCENARY_EQUIPMENT;
            }
            else
            {
                MemShopState = (eShopTabState)((int)MemData);
            }

            // Goes through the public overload so the scroll reset and status bar placement also
            // happen on first open.
            Open(MemShopState);

            // Registers Close under the window name; Close removes it again with
            // RemoveSoloCloseDelegate.
            CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, Close);
        }
        /// <summary>
        /// Also usable to switch tabs while the window is open. It resets the scroll to the top,
        /// rebuilds the rows and pushes the status bar to z -300, which Close returns to 0.
        /// </summary>
        public void Open(eShopTabState state_)
        {
            MemShopState = state_;

            MemScroll.SetDragAmount(0, 0, false);
            SetShopData(MemShopState);

            (CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).SetPosition_Status(new Vector3(0f, 0f, -300.0f));
        }
        /// <summary>
        /// Resets MemBtnFlag first, because BuyClick clears it for non-cash purchases and nothing
        /// else in this class sets it back.
        /// </summary>
        public override void Close()
        {
            MemBtnFlag = true;
            base.Close();

            if (MemCharChangeCheck)
            {
                CNGUIMngr.GetInstance.MemGUIList["Char_ChangeWin"].MemWin.SetActive(true);
                MemCharChangeCheck = false;
            }

            (CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).ClosePanel();

            // With the state at NONE, the first tab click after reopening is not filtered out as a
            // repeat click.
            MemShopState = eShopTabState.NONE;

            if (CGUIInventoryMngr.GetInstance.MemShopOpenState == CGUIInventoryMngr.eShopOpenState.Shop)
            {
                MemWin.GetComponent<UIPanel>().depth = -2;
            }

            (CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).SetPosition_Status(new Vector3(0f, 0f, 0f));

            // Only key presence is tested here; the window's activity is checked next, so the
            // money reset happens only when the dungeon window is visible.
            bool DungeonEnterWinOpen = CNGUIMngr.GetInstance.MemGUIList.ContainsKey("DungeonEnterWin");

            if (DungeonEnterWinOpen)
            {
                CUI_DungeonEnter MemWinTemp;
                MemWinTemp = CNGUIMngr.GetInstance.MemGUIList["DungeonEnterWin"] as CUI_DungeonEnter;

                if (null != MemWinTemp.MemWin && MemWinTemp.MemWin.activeInHierarchy)
                {
                    MemWinTemp.ResetMoney();
                }
            }

            //인벤토리 초기화
            if (null != CNGUIMngr.GetInstance.MemGUIList["InventoryWin"].MemWin && CNGUIMngr.GetInstance.MemGUIList["InventoryWin"].MemWin.activeInHierarchy)
            {
                // Purchases may have changed the inventory, so both inventory scroll filters
                // return to All while that window is open.
                CGUIInventoryMngr.GetInstance.SetLeftScrollSort(eInventorySort.LeftFilter_All);
                CGUIInventoryMngr.GetInstance.SetRightScrollSort(eInventorySort.RightFilter_All);
            }
            //정보창 갱신
            if (null != CNGUIMngr.GetInstance.MemGUIList["SoldierCollectionWin2"].MemWin && CNGUIMngr.GetInstance.MemGUIList["SoldierCollectionWin2"].MemWin.activeInHierarchy)
            {
                (CNGUIMngr.GetInstance.MemGUIList["SoldierCollectionWin2"] as CGUICollection).RenewalData();
            }
            //우측 하단 상점 New 표시 갱신
            if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("MainBottomRightWin") && null != CNGUIMngr.GetInstance.MemGUIList["MainBottomRightWin"].MemWin && CNGUIMngr.GetInstance.MemGUIList["MainBottomRightWin"].MemWin.activeInHierarchy)
            {
                (CNGUIMngr.GetInstance.MemGUIList["MainBottomRightWin"] as CUI_Controller_Right).SetShopNewActive();
            }

            // Removes the close delegate registered in Open.
            CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);
        }
        /// <summary>
        /// 1 번째 Tap New Label 위치 설정
        /// </summary>
        /// <param name="name_"></param>
        private void SetTab1NewVec(string name_)
        {
            if (!MemTab1New.activeInHierarchy)
                return;

            if (name_ == "Tab0")
                MemTab1New.transform.localPosition = new Vector3(85f, 30f, 0f);
            else
                MemTab1New.transform.localPosition = new Vector3(85f, 20f, 0f);
        }

        /// <summary>
        /// data_ is the boxed int set in Init (1 to 5). A click on the current tab returns before
        /// the sound plays. An object name outside Tab0 to Tab4 still plays the sound but leaves
        /// the state and rows unchanged.
        /// </summary>
        private void ShopTabClick(GameObject obj_, object data_)
        {
            if ((int)MemShopState == (int)data_)
                return;

            SetTab1NewVec(obj_.name);

            CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0007");
            switch (obj_.name)
            {
                case "Tab0":
                    MemShopState = eShopTabState.MERCENARY_EQUIPMENT;
                    SetShopData(MemShopState);
                    break;
                case "Tab1":
                    MemShopState = eShopTabState.ETC;
                    SetShopData(MemShopState);
                    break;
                case "Tab2":
                    MemShopState = eShopTabState.TICKET;
                    SetShopData(MemShopState);
                    break;
                case "Tab3":
                    MemShopState = eShopTabState.GOLD;
                    SetShopData(MemShopState);
                    break;
                case "Tab4":
                    MemShopState = eShopTabState.CASHCHARGE;
                    SetShopData(MemShopState);
                    break;
            }
        }
        /// <summary>
        /// 캐쉬 이벤트 창 오픈
        /// </summary>
        /// <param name="obj_"></param>
        /// <param name="data_"></param>
        private void CashEventOpen(GameObject obj_, object data_)
        {
            CPopupManager.GetInstance.PopupClose();

            CNGUIMngr.GetInstance.OpenGUI("CashEventWin");
            (CNGUIMngr.GetInstance.MemGUIList["CashEventWin"] as CUICashEventWin).MemData = data_;

            (CNGUIMngr.GetInstance.MemGUIList["CashEventWin"] as CUICashEventWin).SetType(MemPay.BonusItem);
        }
        /// <summary>
        /// Arms a purchase: the state goes to 1 and the code is read with Convert.ToUInt32, which
        /// gives 0 for null and throws for negative values. The delay is 0.1 seconds, so the store
        /// call happens in a later Update, after the popup is closed and the loading overlay is
        /// shown.
        /// </summary>
        public void CashOkDelegate(GameObject obj_, object data_)
        {
            MemStateCashOk = 1;
            MemCashShopCode = Convert.ToUInt32(data_);
            MemStateCashTime = DateTime.Now.AddSeconds(0.1);

            if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("PopupWin") && CNGUIMngr.GetInstance.MemGUIList["PopupWin"].MemWin != null && CNGUIMngr.GetInstance.MemGUIList["PopupWin"].MemWin.activeInHierarchy)
            {
                CPopupManager.GetInstance.PopupClose();
            }
            CNGUIMngr.GetInstance.OpenCashSmallLoad();
        }

        /// <summary>
        /// Together with SetStateCashOk, this lets outside code read or reset the purchase state;
        /// CashOk acts only while the value is 1.
        /// </summary>
        public int GetStateCashOk()
        {
            return MemStateCashOk;
        }
        public void SetStateCashOk(int statecashok_)
        {
            MemStateCashOk = statecashok_;
        }
        /// <summary>
        /// 결제 인증 받기
        /// </summary>
        public void CashOk()
        {
            // The state moves to 2 before the purchase call, so later frames skip this method and
            // each arming starts at most one purchase.
            if (MemStateCashOk != 1)
                return;

            if (DateTime.Now < MemStateCashTime)
                return;

            MemStateCashOk = 2;

            CUI_ConnectManager CONNECT = CUI_ConnectManager.Getinstance;

            // With no connect manager instance, no purchase starts and the state stays at 2 until
            // someone calls SetStateCashOk.
            if (CONNECT != null)
            {
                testbutton00.INSTANCE.InAppBuy((int)(MemCashShopCode - 1));
            }
        }

        /// <summary>
        /// Routes a bar's buy button. While MemBtnFlag is false, clicks are ignored. On the cash
        /// tab, purchases run only on Android; other platforms get a notice. On the other tabs, the
        /// flag is cleared and a confirmation popup is chosen by item name, parent bar, bonus text
        /// and shop code.
        /// </summary>
        private void BuyClick(GameObject obj, object data_)
        {
            if (MemBtnFlag)
            {
                if (MemShopState == eShopTabState.CASHCHARGE)
                {
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        // The button's parameter is the row's CBaseItem; its shop code is used to
                        // look up the cash shop entry for count, bonus and index.
                        uint ShopCode = (UIEventListener.Get(obj).parameter as CBaseItem).MemShopCode;

                        CCashShopData temp = COtherXMLParser.GetInstance.GetCashShopData((Int32)ShopCode);
                        string psMain = string.Empty;
                        string psSub = string.Empty;

                        if (!string.IsNullOrEmpty(temp.MemBonusCount))
                        {
                            // The bonus text is cut to the part after the first ']' and before the
                            // next '[', then stripped to digits. For example, "[FF0000]+500
                            // bonus[-]" gives "+500 bonus[-", then "+500 bonus", then "500".
                            string[] strSplit = temp.MemBonusCount.Split(']');
                            strSplit = strSplit[1].Split('[');
                            // Empty digits are skipped and leave no bonus text, since Convert.ToInt32
                            // throws on an empty string.
                            string only_num = System.Text.RegularExpressions.Regex.Replace(strSplit[0], @"\D", string.Empty);
                            if (!string.IsNullOrEmpty(only_num))
                                psSub = COtherGameTextXml.GetInstance.GetGameTextData(1380) + ComputeMoney.GetInstance.Getmoney(Convert.ToInt32(only_num)) + ")";
                        }

                        // Text 2174 is formatted with the charge count and either an empty slot or
                        // the bonus wrapped in NGUI colour tags, [D7FFCC] for the bonus and
                        // [FFFFFF] after it.
                        if (string.IsNullOrEmpty(psSub))
                        {
                            psMain = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2174),
                                temp.MemCount, string.Empty);
                        }
                        else
                        {
                            psMain = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(2174),
                                temp.MemCount, "[D7FFCC]" + psSub + "[FFFFFF]");
                        }

                        // In the second event state, a popup is shown whose confirm callback is
                        // CashEventOpen. Otherwise the purchase is armed straight away with the
                        // entry's MemIndex as the shop code.
                        if (MemEventState == eCashEventType.CASHSHOP_CASHEVENTTWO)
                        {
                            CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL,
                            COtherGameTextXml.GetInstance.GetGameTextData(1733),
                            psMain,
                            COtherGameTextXml.GetInstance.GetGameTextData(1614), COtherGameTextXml.GetInstance.GetGameTextData(1549),
                            ePopUpWhere.NONE, UIEventListener.Get(obj).parameter as CBaseItem,
                            CashEventOpen, null);
                        }
                        else
                        {
                            CashOkDelegate(null, temp.MemIndex);
                        }
                    }
                    else
                    {
                        CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1187));
                    }

                    return;
                }
                else
                {
                    // Cleared before any popup opens, so repeated clicks are ignored until Close
                    // sets the flag back.
                    MemBtnFlag = false;
                    CBaseItem temp = UIEventListener.Get(obj).parameter as CBaseItem;
                    if (null == temp)
                        return;

                    // The item is recognised by comparing its display name with text 1631; the
                    // popup then appends text 1763 to the name.
                    if (temp.MemItemName.Equals(COtherGameTextXml.GetInstance.GetGameTextData(1631)))
                    {
                        //던전 입장 스킵 구매 팝업

                        string psMain = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(966), "[D7FFCC]" + temp.MemItemName + COtherGameTextXml.GetInstance.GetGameTextData(1763));

                        CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL,
                            COtherGameTextXml.GetInstance.GetGameTextData(1583), psMain,
                            COtherGameTextXml.GetInstance.GetGameTextData(1614), COtherGameTextXml.GetInstance.GetGameTextData(1549),
                            ePopUpWhere.SHOPBUY, temp);
                    }
                    else if (null == obj.transform.parent.GetComponent<ScrollList.Shop_Nomar_Bar>())
                    {
                        // A button whose parent has no shop bar gets the plain confirmation
                        // without bonus text.
                        string psMain = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(966), "[D7FFCC]" + temp.MemItemName);

                        CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL,
                            COtherGameTextXml.GetInstance.GetGameTextData(1583), psMain,
                            COtherGameTextXml.GetInstance.GetGameTextData(1614), COtherGameTextXml.GetInstance.GetGameTextData(1549),
                            ePopUpWhere.SHOPBUY, temp);
                    }
                    else
                    {
                        // The bar's bonus label is parsed the same way as the cash bonus above:
                        // digits between the first ']' and the next '['.
                        if (!obj.transform.parent.GetComponent<ScrollList.Shop_Nomar_Bar>().MemBonusText.text.Equals(string.Empty))
                        {
                            string[] strSplit = obj.transform.parent.GetComponent<ScrollList.Shop_Nomar_Bar>().MemBonusText.text.Split(']');
                            strSplit = strSplit[1].Split('[');
                            string only_num = System.Text.RegularExpressions.Regex.Replace(strSplit[0], @"\D", string.Empty);

                            if (!only_num.Equals(string.Empty))
                            {
                                // Shop code 6 skips the bonus popup even when digits were found,
                                // and falls through to the switch, which shows the plain popup.
                                if (temp.MemShopCode != 6)
                                {
                                    string psMain = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(966),
                                        "[D7FFCC]" + temp.MemItemName + COtherGameTextXml.GetInstance.GetGameTextData(1380) + ComputeMoney.GetInstance.Getmoney(int.Parse(only_num)) + ")");

                                    CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL,
                                        COtherGameTextXml.GetInstance.GetGameTextData(1583), psMain,
                                        COtherGameTextXml.GetInstance.GetGameTextData(1614), COtherGameTextXml.GetInstance.GetGameTextData(1549),
                                        ePopUpWhere.SHOPBUY, temp);
                                    return;
                                }


                            }
                        }

                        // Shop code 60 opens GlitteringBoxWin instead of a confirmation; every
                        // other code gets the plain popup.
                        switch (temp.MemShopCode)
                        {
                            case 60:
                                CNGUIMngr.GetInstance.OpenGUI("GlitteringBoxWin");
                                break;
                            default:
                                string psMain = string.Format(COtherGameTextXml.GetInstance.GetGameTextData(966), "[D7FFCC]" + temp.MemItemName);

                                CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL,
                                    COtherGameTextXml.GetInstance.GetGameTextData(1583), psMain,
                                    COtherGameTextXml.GetInstance.GetGameTextData(1614), COtherGameTextXml.GetInstance.GetGameTextData(1549),
                                    ePopUpWhere.SHOPBUY, temp);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps the state to position 0 to 4 and turns on only that toggle. A state outside the
        /// five tabs, such as NONE, leaves the toggles untouched and highlights position 0.
        /// </summary>
        private void SettingShopTab(eShopTabState state_)
        {
            int gradationindex = 0;
            switch (state_)
            {
                case eShopTabState.MERCENARY_EQUIPMENT:
                    gradationindex = 0;
                    for (int i = 0; i < MemShopTab.Length; i++)
                    {
                        if (i == 0)
                            MemShopTab[i].value = true;
                        else
                            MemShopTab[i].value = false;
                    }

                    break;
                case eShopTabState.ETC:
                    gradationindex = 1;
                    for (int i = 0; i < MemShopTab.Length; i++)
                    {
                        if (i == 1)
                            MemShopTab[i].value = true;
                        else
                            MemShopTab[i].value = false;
                    }
                    break;
                case eShopTabState.TICKET:
                    gradationindex = 2;
                    for (int i = 0; i < MemShopTab.Length; i++)
                    {
                        if (i == 2)
                            MemShopTab[i].value = true;
                        else
                            MemShopTab[i].value = false;
                    }
                    break;
                case eShopTabState.GOLD:
                    gradationindex = 3;
                    for (int i = 0; i < MemShopTab.Length; i++)
                    {
                        if (i == 3)
                            MemShopTab[i].value = true;
                        else
                            MemShopTab[i].value = false;
                    }
                    break;
                case eShopTabState.CASHCHARGE:
                    gradationindex = 4;
                    for (int i = 0; i < MemShopTab.Length; i++)
                    {
                        if (i == 4)
                            MemShopTab[i].value = true;
                        else
                            MemShopTab[i].value = false;
                    }
                    break;
            }
            ShowTabGradation(gradationindex);
        }

        /// <summary>
        /// Rebuilds the rows first, then recomputes MemLuckyCheck.
        /// </summary>
        public void UpdateScroll()
        {
            SetShopData(MemShopState);
            LuckySetting();
        }

        /// <summary>
        /// Fully rebuilds the visible list: it empties the scroll and all seven lists, detects the
        /// cash event, updates the tab visuals, filters the table rows and then initialises the
        /// scroll with the fill callback.
        /// </summary>
        public void SetShopData(eShopTabState state_)
        {
            MemScroll.RemoveAll();

            MemExplan.Clear();
            MemItemList.Clear();
            MemItemOption.Clear();
            MemItemCount.Clear();
            MemBonus.Clear();
            MemEventType.Clear();
            MemEventText.Clear();

            MemShopState = state_;

            MemEventState = eCashEventType.NONE;
            // Event detection runs only for the cash tab; the first EVENT_CASH_DOUBLE found is
            // enough.
            if (state_ == eShopTabState.CASHCHARGE)
            {
                for (int i = 0; i < CPlayerManager.GetInstance.MemBillingEventTypeList.Count; i++)
                {
                    if (CPlayerManager.GetInstance.MemBillingEventTypeList[i] == eEVENT_TYPE.EVENT_CASH_DOUBLE)
                    {
                        MemEventState = eCashEventType.CASHSHOP_CASHEVENT;
                        break;
                    }
                }
            }
            SettingShopTab(state_);

            List<CCashShopData> CashList = COtherXMLParser.GetInstance.GetAllCashShopData();

            CBaseItem temp = null;

            foreach (CCashShopData data in CashList)
            {
                // The item is looked up before the skip checks; a missing item gives null, and the
                // row is dropped by the null test below.
                temp = COtherXMLParser.GetInstance.GetItemData(data.MemItemCode);
                // Code 60 is never listed, and code 70 stays hidden until the player's tutorial
                // state is SWEEP_END.
                if (data.MemShopCode == 60)
                    continue;

                if ((data.MemShopCode == 70) &&
                    CPlayerManager.GetInstance.MyPlayerData.MemTutorial != eTutorialState.SWEEP_END)
                    continue;

                // A row joins the list only when its item's MemShopTab equals the current tab's
                // numeric value.
                if (temp != null && (uint)MemShopState == temp.MemShopTab)
                {
                    // On the cash tab, rows are further limited to the shop kind that matches
                    // MemEventState: event rows during the cash event, and plain recharge rows
                    // when no event applies.
                    if (state_ == eShopTabState.CASHCHARGE)
                    {
                        if (MemEventState == eCashEventType.CASHSHOP_CASHEVENT)
                        {
                            if (data.MemShopKind == CCashShopData.eShopItemKind.CASHSHOP_CASHEVENT)
                            {
                                MemItemList.Add(temp);
                                MemItemOption.Add(data.MemOption);
                                MemItemCount.Add(data.MemCount);
                                MemBonus.Add(data.MemBonusCount);
                                MemExplan.Add(data.MemExplain);
                                MemEventType.Add(data.MemEventType);
                                MemEventText.Add(data.MemEventText);
                            }
                        }
                        else if (MemEventState == eCashEventType.CASHSHOP_CASHEVENTTWO)
                        {
                            if (data.MemShopKind == CCashShopData.eShopItemKind.CASHSHOP_CASHEVENTTWO)
                            {
                                MemItemList.Add(temp);
                                MemItemOption.Add(data.MemOption);
                                MemItemCount.Add(data.MemCount);
                                MemBonus.Add(data.MemBonusCount);
                                MemExplan.Add(data.MemExplain);
                                MemEventType.Add(data.MemEventType);
                                MemEventText.Add(data.MemEventText);
                            }
                        }
                        else
                        {
                            if (data.MemShopKind == CCashShopData.eShopItemKind.CASHSHOP_RECHARGE_CASH)
                            {
                                MemItemList.Add(temp);
                                MemItemOption.Add(data.MemOption);
                                MemItemCount.Add(data.MemCount);
                                MemBonus.Add(data.MemBonusCount);
                                MemExplan.Add(data.MemExplain);
                                MemEventType.Add(data.MemEventType);
                                MemEventText.Add(data.MemEventText);
                            }
                        }
                    }
                    else
                    {
                        MemItemList.Add(temp);
                        MemItemOption.Add(data.MemOption);
                        MemItemCount.Add(data.MemCount);
                        MemBonus.Add(data.MemBonusCount);
                        MemExplan.Add(data.MemExplain);
                        MemEventType.Add(data.MemEventType);
                        MemEventText.Add(data.MemEventText);
                    }
                }
            }

            // Rows are filled lazily. The callback reads the lists by item.Index, so the lists
            // must not be changed between this call and the moment the rows are drawn.
            MemScroll.Init(MemItemList.Count,
                (UIListItem item, int index) =>
                {
                    ScrollList.Shop_Nomar_Bar tempbar = item.Target.GetComponent<ScrollList.Shop_Nomar_Bar>();

                    string strExp = MemExplan[item.Index];
                    eCashEventType mem = MemEventState;

                    // For event type 2 rows, when the billing event value list holds the item's
                    // shop code, the bar shows the event text and gets NONE as its event state
                    // instead of MemEventState.
                    if (MemEventType[item.Index] == 2 &&
                        ((0) < CPlayerManager.GetInstance.MemBillingEventValueList.Count))
                    {
                        int eventFindIndex = CPlayerManager.GetInstance.
                                MemBillingEventValueList.FindIndex(p => p == MemItemList[index].MemShopCode);

                        if (eventFindIndex != -1)
                        {
                            strExp = MemEventText[item.Index];
                            mem = eCashEventType.NONE;
                        }
                    }

                    // Passing BuyClick here is what wires every bar's buy button to this window.
                    tempbar.SetData(item.Index, MemItemList[item.Index],
                        MemItemOption[item.Index],
                        MemItemCount[item.Index],
                        strExp,
                        MemBonus[item.Index],
                        MemLuckyCheck, MemShopState, mem, BuyClick);
                });

            // Resets the selection to the new count and scrolls back to the top, so a tab switch
            // always starts at the first row.
            MemScroll.ReSelectData(MemItemList.Count);
            MemScroll.SetDragAmount(0, 0, false);
        }

        /// <summary>
        /// Adapter with the click-handler signature that the status panel's close button needs.
        /// </summary>
        private void CloseDelegate(GameObject obj_, object data_)
        {
            Close();
        }

        /// <summary>
        /// Remaining time is time_ minus now plus MemCompTick, in ticks, and the method returns
        /// true when it is zero or less. With time_ one minute ahead and MemCompTick 0, the result
        /// is 600,000,000 ticks, so it returns false; 10 seconds past gives a negative span, so it
        /// returns true. A span of -0.5 s has zero days, hours and seconds but still returns true
        /// through TotalSeconds.
        /// </summary>
        public bool PointTimer(long time_)
        {
            long Tick = time_ - DateTime.Now.Ticks + CPlayerManager.GetInstance.MyPlayerData.MemCompTick.Ticks;
            System.TimeSpan ts = System.TimeSpan.FromTicks(Tick);
            if (ts.Days < 0 || ts.Hours < 0 || ts.Seconds < 0)
            {
                return true;
            }
            else if (ts.TotalSeconds <= 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 튜토리얼 상점 버튼 반환
        /// </summary>
        /// <returns></returns>
        public GameObject GetTutorialBtn()
        {
            for (int i = 0; i < MemScroll.List.Count; ++i)
            {
                ScrollList.Shop_Nomar_Bar Comp = MemScroll.List[i].Target.GetComponent<ScrollList.Shop_Nomar_Bar>();
                if (Comp == null)
                    continue;

                GameObject buy = Comp.GetTutorialBtn();

                if (null == buy)
                    continue;

                return buy;
            }

            return null;
        }
    }
}
