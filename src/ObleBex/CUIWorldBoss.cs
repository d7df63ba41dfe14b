/*
 * Shows the world boss room list. SetData rebuilds MemBossData from
 * CWorldBossManager.MemBossRoomLists, and a recycling scroll view draws the rows, which call back
 * into the reward, record and enter handlers here. Init must run before Open, because Open goes
 * through OpenDataSetting and SetData, which use the scroll view and labels that Init looks up.
 * When its MemData is true, Open can also enter the player's own live room at once. Close
 * recomputes the manager's reward count and last room time from the same room list and updates the
 * top-right badge. Update drives a refresh cooldown and a weekly reset countdown.
 */
using System;
using System.Collections.Generic;
using AsyncSocketSampleApp;
using ScrollList;
using UnityEngine;
using ObleBex;

namespace ObleBex
{
    public class CUIWorldBoss : INGUIWin
    {
        private UIButton MemReflashBtn;
        private UILabel MemReflashBtntext;
        private UILabel MemEmptyText;
        private UITexture MemBackTex;
        private UISprite MemBGTop;
        private UIScrollView3 MemScrollView;
        private UILabel MemInitRemainTime;

        /// <summary>
        /// Rows shown by the scroll view. SetData replaces this list with a new one, and the Init
        /// row callback reads the field on each call, so it always indexes the current list.
        /// </summary>
        private List<CWorldBossData> MemBossData = new List<CWorldBossData>();
        
        /// <summary>
        /// MemIsClick and MemTime form the refresh cooldown. ReflashBtn sets them to true and 15
        /// seconds, and Update counts MemTime down and clears both once it reaches zero.
        /// </summary>
        private bool MemIsClick;
        private float MemTime;
        /// <summary>
        /// Set from the window's MemData when that is not null. True makes OpenDataSetting call
        /// PassOpen, which clears it again once a room is entered.
        /// </summary>
        private bool MemIsPass;

        public CUIWorldBoss()
        { }

        public override bool BeforeLoading()
        {
            return true;
        }

        public override void Init()
        {
            base.Init();

            GameObject Uicam = GameObject.Find("Camera_4");

            Transform BackWin = MemWin.transform.FindChild("WorldBoss");
            
            MemBackTex = BackWin.FindChild("BackGround/back").GetComponent<UITexture>();


            MemBGTop = BackWin.FindChild("BackGround/BGTop").GetComponent<UISprite>();


            MemInitRemainTime = BackWin.FindChild("Warningtext").GetComponent<UILabel>();
            MemInitRemainTime.text = COtherGameTextXml.GetInstance.GetGameTextData(2149);

           MemReflashBtn = BackWin.FindChild("Reflash_Btn").GetComponent<UIButton>();
           UIEventListener.Get(MemReflashBtn.gameObject).onClick = ReflashBtn;
           MemReflashBtntext = BackWin.FindChild("Reflash_Btn/Label").GetComponent<UILabel>();

           MemEmptyText = BackWin.FindChild("EmptyText").GetComponent<UILabel>();

           MemScrollView = BackWin.FindChild("Scroll").GetComponent<UIScrollView3>();
           // Rows are bound lazily. For each visible slot the scroll view passes an item and an
           // index, and the row gets MemBossData[index] plus this window's record, click and
           // reward handlers. The count given here is whatever MemBossData holds at Init; SetData
           // later resizes it through ReSelectData.
           MemScrollView.Init(MemBossData.Count, (item, index) =>
           {
               var list = item.Target.GetComponent<CGUIWorldBossList>();
               list.SetData(index, RecordDelegate, ClickDelegate, RewardDelegate, MemBossData[index]);
           });
           MemScrollView.ResetPosition();

           UILabel Title = BackWin.FindChild("Title").GetComponent<UILabel>();
           Title.text = COtherGameTextXml.GetInstance.GetGameTextData(1966);
           UILabel EmptyBoSS = BackWin.FindChild("EmptyText").GetComponent<UILabel>();
           EmptyBoSS.text = COtherGameTextXml.GetInstance.GetGameTextData(1967);

        }

        public override void Open()
        {
            // Registers Close under this window's name so the GUI manager can close it. Close
            // removes the same entry.
            CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, Close);


            (CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).OpenPanel(COtherGameTextXml.GetInstance.GetGameTextData(1573), CloseDelegate, 0);


            // While the field background window is showing, its front layer is hidden for as long
            // as this list is open. Close shows it again under the same test.
            if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("FieldBackWin"))
            {
                if (null != CNGUIMngr.GetInstance.MemGUIList["FieldBackWin"].MemWin &&
                    CNGUIMngr.GetInstance.MemGUIList["FieldBackWin"].MemWin.activeInHierarchy)
                {
                    (CNGUIMngr.GetInstance.MemGUIList["FieldFrontWin"] as CUIFieldFrontWin).FrontHide(false);
                }
            }

            base.Open();
            // OpenDataSetting runs after base.Open, so every opening rebuilds the list and resets
            // the refresh cooldown.
            OpenDataSetting();
        }

        public void OpenDataSetting()
        {
            MemTime = 0;
            MemIsClick = false;
            MemReflashBtntext.text = COtherGameTextXml.GetInstance.GetGameTextData(1587);
            // SetData must come before PassOpen, because PassOpen searches MemBossData for the
            // player's live room.
            SetData();
            
            if (MemData != null)
            {
                MemIsPass = (bool)MemData;
            }

            if (MemIsPass)
            {
                PassOpen();
            }

            // BGM_0008 plays only when the find-boss window was not just closed here and the field
            // background window is not showing.
            bool MemSoundCheck = true;

            if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("FindWorldBossWin"))
            {
                if (CNGUIMngr.GetInstance.MemGUIList["FindWorldBossWin"].MemWin != null
                 && CNGUIMngr.GetInstance.MemGUIList["FindWorldBossWin"].MemWin.activeInHierarchy)
                {
                    CNGUIMngr.GetInstance.CloseGUI("FindWorldBossWin");
                    MemSoundCheck = false;
                }
            }

            if(CNGUIMngr.GetInstance.MemGUIList.ContainsKey("FieldBackWin"))
            {
                if (null != CNGUIMngr.GetInstance.MemGUIList["FieldBackWin"].MemWin &&
                    CNGUIMngr.GetInstance.MemGUIList["FieldBackWin"].MemWin.activeInHierarchy)
                {
                    MemSoundCheck = false;
                }
            }

            if (MemSoundCheck)
            {
                CSoundPlayerManager.GetInstance.GetSoundManager().ChangeBGMPlay("BGM_0008");
            }
        }

        /// <summary>
        /// Builds one row per room, except release rooms whose charpk already has a row. Rewarded
        /// rooms at zero HP are inserted at the front, so they end up above the rest in reverse
        /// enumeration order. Every other room, including rewarded ones with HP left, is appended.
        /// Example: rooms A (reward, 0 HP), B (live), C (reward, 0 HP) give [C, A, B].
        /// </summary>
        public void SetData()
        {
            MemBossData.Clear();
            MemBossData = new List<CWorldBossData>();

            bool isAddCheck = false;
            bool isNoAddCheck = false;

            foreach (KeyValuePair<long, stRoomData> item in CWorldBossManager.GetInstance.MemBossRoomLists)
            {
                // Both flags are reset per room so one room's result never carries into the next.
                isAddCheck = false;
                isNoAddCheck = false;

                // Front-inserted rows get MemDirection true; every appended row gets false.
                if (item.Value.isdeadtype == BOSSROONCDITN_TYPE.BOSSROONCDITN_REWARD && !isAddCheck)
                {
                    if (item.Value.bosshp == 0 && !isAddCheck)
                    {
                        CWorldBossData BossData = new CWorldBossData(true, item.Value);
                        MemBossData.Insert(0, BossData);
                        // Calling ReSelectData after each change keeps the scroll view's item
                        // count equal to MemBossData.Count.
                        MemScrollView.ReSelectData(MemBossData.Count);
                        isAddCheck = true;
                        continue;
                    }
                }
                else if(item.Value.isdeadtype == BOSSROONCDITN_TYPE.BOSSROONCDITN_RELEASE)
                {
                    // Only rows added earlier in this loop are compared, so a release room is
                    // dropped only when a room with the same charpk came before it.
                    foreach (var wItem in MemBossData)
                    {
                        if (wItem.MemData.charpk == item.Value.charpk)
                        {
                            isNoAddCheck = true;
                        }
                        else
                        { }
                    }

                    if (isNoAddCheck)
                    {
                        continue;
                    }
                }

                // The room is appended exactly once whether or not the player is in battlelist:
                // here on the first matching entry, otherwise by the fallback below.
                for (int i = 0; i < item.Value.battlelist.Count; ++i)
                {
                    if (item.Value.battlelist[i].charpk == CPlayerManager.GetInstance.MyPlayerData.MemID
                        && !isAddCheck)
                    {
                        CWorldBossData BossData = new CWorldBossData(false, item.Value);
                        MemBossData.Add(BossData);
                        MemScrollView.ReSelectData(MemBossData.Count);
                        isAddCheck = true;
                    }
                    else
                    { }
                }

                if (!isAddCheck)
                {
                    CWorldBossData BossData = new CWorldBossData(false, item.Value);
                    MemBossData.Add(BossData);
                    MemScrollView.ReSelectData(MemBossData.Count);
                }

                isAddCheck = false;
            }

            // With no rooms the empty-state label is shown and the scroll view is sized to zero.
            if (MemBossData.Count == 0)
            {
                MemEmptyText.gameObject.SetActive(true);
                MemScrollView.ReSelectData(MemBossData.Count);
            }
            else
            {
                MemEmptyText.gameObject.SetActive(false);
            }

            MemScrollView.ResetPosition();
        }

        public override void Close()
        {
            // Undoes the close registration made in Open.
            CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);

            bool wCheck = false;

            (CNGUIMngr.GetInstance.MemGUIList["MainStatusWin"] as CGUIMainStatus).ClosePanel();

            // If the field background window is showing, its front layer comes back and the music
            // is left alone; otherwise BGM_0001 plays.
            if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("FieldBackWin"))
            {
                if (null != CNGUIMngr.GetInstance.MemGUIList["FieldBackWin"].MemWin &&
                    CNGUIMngr.GetInstance.MemGUIList["FieldBackWin"].MemWin.activeInHierarchy)
                {
                    (CNGUIMngr.GetInstance.MemGUIList["FieldFrontWin"] as CUIFieldFrontWin).FrontHide(true);
                    wCheck = true;
                }
            }

            if (!wCheck)
            {
                CSoundPlayerManager.GetInstance.GetSoundManager().ChangeBGMPlay("BGM_0001");
            }

            // Both manager values are rebuilt from MemBossRoomLists. The reward count counts
            // rewarded rooms at zero HP, the same rooms SetData puts at the top. LastBossRoomTime
            // takes the endtime of each live room in turn, so the one enumerated last wins.
            CWorldBossManager.GetInstance.MemBossRoomRewardCnt = 0;
            CWorldBossManager.GetInstance.MemLastBossRoomTime = 0;

            foreach(stRoomData data in CWorldBossManager.GetInstance.MemBossRoomLists.Values)
            {
                if (data.isdeadtype == BOSSROONCDITN_TYPE.BOSSROONCDITN_REWARD
                 && data.bosshp == 0)
                {
                    CWorldBossManager.GetInstance.MemBossRoomRewardCnt++;
                }

                if (data.isdeadtype == BOSSROONCDITN_TYPE.BOSSROONCDITN_LIVE)
                {
                    CWorldBossManager.GetInstance.LastBossRoomTime = data.endtime;
                }
            }
            // The top-right badge is updated only when GetClassAtOpen returns that window.
            CGUIMainTopRight ClassGUI = CNGUIMngr.GetInstance.GetClassAtOpen<CGUIMainTopRight>("MainTopRightWin");
            if (ClassGUI != null)
            {
                ClassGUI.SetWorldBossRwdCnt(CWorldBossManager.GetInstance.MemBossRoomRewardCnt);
            }

            base.Close();
        }

        /// <summary>
        /// Asks the server for a row's reward by room id, unless the item or mercenary inventory is
        /// too full, in which case a popup opens instead.
        /// </summary>
        private void RewardDelegate(GameObject obj_, object data_)
        {
            CWorldBossData BossData = data_ as CWorldBossData;

            CInventoryManager.GetInstance.MyInvenItemCountCheck();

            CDebug.GetInstance.Sm("CUIWorldBoss 아이템수량 == " + CInventoryManager.GetInstance.MemInven.MemInven.Count
                                        + " 인벤 == " + (Global.GetInstance.Inventory - 2));

            CDebug.GetInstance.Sm("CUIWorldBoss 용병수량 == " + SoldierBaseData.GetInstance.MemMercenaryData.Count
                                        + " 인벤 == " + (Global.GetInstance.CardInventory - 2));

            // A request is blocked when the count is at least capacity minus 2. With Inventory
            // 100, 97 items passes the check and 98 items is blocked.
            if ((Global.GetInstance.CardInventory - 2) <= SoldierBaseData.GetInstance.MemMercenaryData.Count ||
                (Global.GetInstance.Inventory - 2) <= CInventoryManager.GetInstance.MemInven.MemInven.Count)
            {
                // The popup carries the row data and two handlers. FullInventory opens the
                // inventory windows and FullInventoryButGo only closes the popup; neither sends
                // the reward request.
                CPopupManager.GetInstance.PopUpOpen(ePopupType.SMALL,
                                                    COtherGameTextXml.GetInstance.GetGameTextData(1662),
                                                    COtherGameTextXml.GetInstance.GetGameTextData(808),
                                                    COtherGameTextXml.GetInstance.GetGameTextData(1570),
                                                    COtherGameTextXml.GetInstance.GetGameTextData(1533),
                                                    ePopUpWhere.NONE,
                                                    BossData,
                                                    FullInventory,
                                                    FullInventoryButGo
                                                    );


                return;
            }


            FrmClient.GetInstance.OnWorldBossReward(BossData.MemData.id);
        }

        private void FullInventory(GameObject obj_, object data_)
        {
            CPopupManager.GetInstance.PopupClose();
            CNGUIMngr.GetInstance.OpenGUI("InventoryWin");
            CNGUIMngr.GetInstance.OpenGUI("Item_PopUps");
        }
        private void FullInventoryButGo(GameObject obj_, object data_)
        {
            CPopupManager.GetInstance.PopupClose();
        }

        private void RecordDelegate(GameObject obj_, object data_)
        {
            CWorldBossData BossData = data_ as CWorldBossData;
            // The row data is placed on the popup window's MemData before OpenGUI, so it is
            // already in place when that window opens.
            CNGUIMngr.GetInstance.MemGUIList["WorldBoss_PopupWin"].MemData = BossData;
            CNGUIMngr.GetInstance.OpenGUI("WorldBoss_PopupWin");
        }

        private void ClickDelegate(GameObject obj_, object data_)
        {
            CUI_DungeonEnter ClassGUI = null;

            // Nothing happens when DungeonEnterWin is not registered.
            if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("DungeonEnterWin"))
            {
                ClassGUI = CNGUIMngr.GetInstance.MemGUIList["DungeonEnterWin"] as CUI_DungeonEnter;
                ClassGUI.IsWorldBoss = true;

                CWorldBossData BossData = data_ as CWorldBossData;

                // The chosen room and its end time are stored in the manager before the enter
                // window opens. The create-boss fields are zeroed afterwards.
                CWorldBossManager.GetInstance.MemNowRoom = BossData.MemData;
                CWorldBossManager.GetInstance.MemNowRoomEndTime = BossData.MemData.endtime;

                CNGUIMngr.GetInstance.OpenGUI("DungeonEnterWin");

                CWorldBossManager.GetInstance.MemCreateBossLevel = 0;
                CWorldBossManager.GetInstance.MemCreateBossBossTyep = 0;
                CWorldBossManager.GetInstance.MemCreateTime = 0;
            }
        }

        private void CloseDelegate(GameObject obj_, object data_)
        {
            CNGUIMngr.GetInstance.CloseGUI("WorldBossWin");
        }

        private void ReflashBtn(GameObject obj_, object data_)
        {
            // Clicks during the 15-second cooldown are ignored. Otherwise the loader is shown and
            // the list is requested, and Update restores the label when the time runs out.
            if (!MemIsClick)
            {
                CNGUIMngr.GetInstance.OpenSmallLoad();
                FrmClient.GetInstance.OnWorldBossList();
                MemIsClick = true;
                MemTime = 15;
            }
        }

        /// <summary>
        /// Enters the player's own room directly: the first row whose charpk equals MemMyPk and
        /// whose room is live. With no such row it returns early, leaving MemIsPass and bosscreate
        /// as they were.
        /// </summary>
        public void PassOpen()
        {
            CWorldBossData wPassData = null;

            foreach (var item in MemBossData)
            {
                if (item.MemData.charpk == CWorldBossManager.GetInstance.MemMyPk
                && item.MemData.isdeadtype == BOSSROONCDITN_TYPE.BOSSROONCDITN_LIVE)
                {
                    wPassData = item;
                    break;
                }
            }

            if (wPassData == null)
            {
                return;
            }
           
            // Same entry steps as ClickDelegate.
            CUI_DungeonEnter ClassGUI = null;

            if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("DungeonEnterWin"))
            {
                ClassGUI = CNGUIMngr.GetInstance.MemGUIList["DungeonEnterWin"] as CUI_DungeonEnter;
                ClassGUI.IsWorldBoss = true;

                CWorldBossManager.GetInstance.MemNowRoom = wPassData.MemData;
                CWorldBossManager.GetInstance.MemNowRoomEndTime = wPassData.MemData.endtime;

                CNGUIMngr.GetInstance.OpenGUI("DungeonEnterWin");

                CWorldBossManager.GetInstance.MemCreateBossLevel = 0;
                CWorldBossManager.GetInstance.MemCreateBossBossTyep = 0;
                CWorldBossManager.GetInstance.MemCreateTime = 0;
            }

            // Cleared even when DungeonEnterWin is not registered.
            CWorldBossManager.GetInstance.bosscreate = false;
            MemIsPass = false;
        }

        public override void Destroy()
        {
            base.Destroy();

        }

        public override void Update()
        {
            // While the cooldown runs, the label shows whole seconds rounded up: MemTime 14.2
            // gives 15, followed by text 1773. Once MemTime drops to zero or below, the original
            // label returns.
            if (MemTime > 0 && MemIsClick)
            {
                MemTime -= Time.deltaTime;
                MemReflashBtntext.text = Mathf.CeilToInt(MemTime).ToString() + COtherGameTextXml.GetInstance.GetGameTextData(1773);
            }
            else if (MemIsClick)
            {
                MemTime = 0;
                MemIsClick = false;
                MemReflashBtntext.text = COtherGameTextXml.GetInstance.GetGameTextData(1587);
            }

            #region InitTimeUpdate
            if (null != MemInitRemainTime)
            {
                // Time left until MemWeekInitTime, measured from local time shifted by the server
                // offset in MemServerTimeTotalSec.
                DateTime wTemp = DateTime.Now.AddSeconds(CPlayerManager.GetInstance.MemServerTimeTotalSec);

                TimeSpan wRemain = CPlayerManager.GetInstance.MemWeekInitTime - wTemp;

                // Hours come from TotalHours truncated, so days fold into the hour field. Minutes
                // and seconds are not zero-padded: 1 day 3 h 5 min 9 s shows as 27:5:9.
                int wHours = (int)wRemain.TotalHours;

                string time = wHours.ToString() + ":" + wRemain.Minutes.ToString() + ":" + wRemain.Seconds.ToString();

                // The bracketed hex codes are NGUI color tags for the two parts of the label.
                MemInitRemainTime.text = string.Format("[FE7538FF]{0} {1} : [FFFFFFFF]{2} ", COtherGameTextXml.GetInstance.GetGameTextData(1917), COtherGameTextXml.GetInstance.GetGameTextData(1516), time);
            }
            #endregion
        }
    }
}
