/*
 * Quest-follow window: when opened it picks the first quest in the player's quest table that is
 * not Complete, then either starts auto-movement at once or fills in the NPC title, condition
 * text, NPC portrait and up to two reward slots. Init must run before Open, because it looks up
 * every widget under the QuestChase node and wires the two buttons. The chase button acts on the
 * quest kept in MemQuestID between Open and the click. It either starts auto-movement or, for
 * dungeon conditions in town, opens the field dungeon windows with a difficulty derived from the
 * dungeon ID. Open registers Close with the GUI manager and Close removes that entry.
 */
using UnityEngine;



namespace ObleBex
{
    public class CUI_QuestChase : INGUIWin
    {
        /// <summary>
        /// Widgets of one reward slot; Open fills either the item icon and caption, or, for a
        /// mercenary reward, the job text, job icon, portrait and rank bar.
        /// </summary>
        struct slotData
        {
            public UILabel MemJobText;
            public UILabel MemItemText;

            public UISprite MemRank;
            public UITexture MemItemIcon;
            public UITexture MemMercenaryIcon;
            public UIImagesIcon MemJobIcon;
        };

        UITexture MemNpcIcon;
        UILabel MemTitleText;
        UILabel MemBodyText;
        UILabel MemColorText;
        UIButton MemQuestChaseBtn;
        UIButton MemCancleBtn;
        /// <summary>
        /// Filled in order by Open, one per reward row of the current quest; Init binds index 0 to
        /// Slot1 and index 1 to Slot2.
        /// </summary>
        slotData[] MemSlot = new slotData[2];

        /// <summary>
        /// Quest shown by the window, set by Open and read by the chase button; -1 means no quest
        /// has been chosen.
        /// </summary>
        int MemQuestID = -1;

        public CUI_QuestChase()
        {
        }

        public override bool BeforeLoading()
        {
            return true;
        }

        /// <summary>
        /// Runs after base.Init and before any Open, binding the widgets that Open and the button
        /// handlers later write to.
        /// </summary>
        public override void Init()
        {
            base.Init();
            // Captions come from the game text table by ID; each path must match the prefab
            // hierarchy, since a null from FindChild makes the chained GetComponent call throw.
            MemWin.transform.FindChild("QuestChase/Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(2114);

            MemNpcIcon      = MemWin.transform.FindChild("QuestChase/Icon_Tex").GetComponent<UITexture>();
            MemTitleText    = MemWin.transform.FindChild("QuestChase/Title").GetComponent<UILabel>();
            MemBodyText     = MemWin.transform.FindChild("QuestChase/Body_Text").GetComponent<UILabel>();
            MemColorText    = MemWin.transform.FindChild("QuestChase/Color_Text").GetComponent<UILabel>();

            MemQuestChaseBtn = MemWin.transform.FindChild("QuestChase/QuestChase_Btn").GetComponent<UIButton>();
            MemQuestChaseBtn.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1793);
            // Clicks go to QuestChaseDelegate, which acts on the MemQuestID chosen by the last
            // Open.
            UIEventListener.Get(MemQuestChaseBtn.gameObject).onClick = QuestChaseDelegate;

            MemCancleBtn = MemWin.transform.FindChild("QuestChase/Cancle_Btn").GetComponent<UIButton>();
            MemCancleBtn.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1927);
            UIEventListener.Get(MemCancleBtn.gameObject).onClick = CancleDelegate;

            // Both slots use the same child layout, differing only in the Slot1/Slot2 prefix and
            // the name of the text label.
            MemSlot[0].MemItemIcon = MemWin.transform.FindChild("QuestChase/Slot1/Item_Icon_Tex").GetComponent<UITexture>();
            MemSlot[0].MemMercenaryIcon = MemWin.transform.FindChild("QuestChase/Slot1/Icon_Tex").GetComponent<UITexture>();
            MemSlot[0].MemItemText = MemWin.transform.FindChild("QuestChase/Slot1/Slot1_Text").GetComponent<UILabel>();
            MemSlot[0].MemJobText = MemWin.transform.FindChild("QuestChase/Slot1/Char_Info/Job_Text").GetComponent<UILabel>();
            MemSlot[0].MemRank = MemWin.transform.FindChild("QuestChase/Slot1/Char_Info/Rank").GetComponent<UISprite>();
            MemSlot[0].MemJobIcon = MemWin.transform.FindChild("QuestChase/Slot1/Char_Info/Job_Icon").GetComponent<UIImagesIcon>();

            MemSlot[1].MemItemIcon = MemWin.transform.FindChild("QuestChase/Slot2/Item_Icon_Tex").GetComponent<UITexture>();
            MemSlot[1].MemMercenaryIcon = MemWin.transform.FindChild("QuestChase/Slot2/Icon_Tex").GetComponent<UITexture>();
            MemSlot[1].MemItemText = MemWin.transform.FindChild("QuestChase/Slot2/Slot2_Text").GetComponent<UILabel>();
            MemSlot[1].MemJobText = MemWin.transform.FindChild("QuestChase/Slot2/Char_Info/Job_Text").GetComponent<UILabel>();
            MemSlot[1].MemRank = MemWin.transform.FindChild("QuestChase/Slot2/Char_Info/Rank").GetComponent<UISprite>();
            MemSlot[1].MemJobIcon = MemWin.transform.FindChild("QuestChase/Slot2/Char_Info/Job_Icon").GetComponent<UIImagesIcon>();
        }

        /// <summary>
        /// Indexes MemMyQuest directly with MemQuestID, so Open must have chosen a quest first.
        /// Conditions of types 2, 3 and 7 lead to the dungeon windows when in town; other condition
        /// types and Success quests start auto-movement. Every path except the out-of-town dungeon
        /// case ends in Close.
        /// </summary>
        void QuestChaseDelegate(GameObject obj_, object data_)
        {
            switch (CQuestDataManager.GetInstance.MemMyQuest[MemQuestID].state)
            {
                case QuestState.QStateType.Questing:
                case QuestState.QStateType.BeforeQuesting:
                    if (CQuestDataManager.GetInstance.MemConditionData.ContainsKey(MemQuestID))
                    {
                        switch (CQuestDataManager.GetInstance.MemConditionData[MemQuestID].Type)
                        {
                            case 2:
                            case 3:
                            case 7:
                                // Outside a town this case reaches the return below without
                                // closing the window or starting any movement.
                                if (CMapDataManager.GetInstance.MemZone.Type == MapZone.ZONE_TYPE.TOWN)
                                {
                                    CMapDataManager.GetInstance.MemSelectDunID = CQuestDataManager.GetInstance.MemBaseData[MemQuestID].DungeonID;
                                    // Dungeon IDs carry difficulty in steps of 10000: above 20000
                                    // is difficulty 2, above 10000 is 1, anything else 0, so
                                    // exactly 20000 falls into the difficulty-1 branch. For
                                    // example, 20105 needs a best difficulty of at least 2 and
                                    // selects 2. A best difficulty that is too low shows a notice
                                    // popup and closes instead of opening the field windows.
                                    if (20000 < CMapDataManager.GetInstance.MemSelectDunID)
                                    {
                                        if (2 <= CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficultyBest)
                                        {
                                            CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficulty = 2;
                                        }
                                        else
                                        {
                                            CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1733), COtherGameTextXml.GetInstance.GetGameTextData(2141), COtherGameTextXml.GetInstance.GetGameTextData(1630), null, ePopUpWhere.NONE, null);
                                            Close();
                                            return;
                                        }
                                    }
                                    else if (10000 < CMapDataManager.GetInstance.MemSelectDunID)
                                    {
                                        if (0 < CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficultyBest)
                                        {
                                            CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficulty = 1;
                                        }
                                        else
                                        {
                                            CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1733), COtherGameTextXml.GetInstance.GetGameTextData(2142), COtherGameTextXml.GetInstance.GetGameTextData(1630), null, ePopUpWhere.NONE, null);
                                            Close();
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficulty = 0;
                                    }

                                    // Finds the page holding the selected dungeon. Each page is a
                                    // 3 by 6 grid of base IDs, shifted by difficulty times 10000
                                    // before comparing, so base 105 at difficulty 2 matches 20105.
                                    // The break leaves only the column loop, so later rows and
                                    // pages are still scanned and the last match sets
                                    // MemNowDunPage. With no match the page keeps its previous
                                    // value.
                                    for (int page = 0; page < CDungeonIconData.GetInstance.MemDunCntList.Count; page++)
                                    {
                                        for (int row = 0; row < 3; row++)
                                        {
                                            for (int col = 0; col < 6; col++)
                                            {
                                                int dunID = CDungeonIconData.GetInstance.MemDunCntList[page].DunPosList[row][col] + CPlayerManager.GetInstance.MyPlayerData.MemDungeonLevelOfDifficulty * 10000;

                                                if ((long)CMapDataManager.GetInstance.MemSelectDunID == dunID)
                                                {
                                                    CMapDataManager.GetInstance.MemNowDunPage = page;
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    // Closes this window before opening the two field windows,
                                    // which read the selected dungeon, difficulty and page set
                                    // above.
                                    Close();
                                    CNGUIMngr.GetInstance.OpenGUI("FieldFrontWin");
                                    CNGUIMngr.GetInstance.OpenGUI("FieldBackWin");
                                }
                                return;
                        }

                        // Condition types other than 2, 3 and 7 go to auto-movement toward the
                        // condition's move point.
                        CAutoMoveManager.GetInstance.SetDestPointID(CQuestDataManager.GetInstance.MemConditionData[MemQuestID].AutoMoveID);
                    }
                    break;

                case QuestState.QStateType.Success:
                    if (CQuestDataManager.GetInstance.MemBaseData.ContainsKey(MemQuestID))
                    {
                        // A finished quest moves toward the point in its base data instead of the
                        // condition's point.
                        CAutoMoveManager.GetInstance.SetDestPointID((int)CQuestDataManager.GetInstance.MemBaseData[MemQuestID].AutoMoveID);
                        Close();
                    }
                    break;
            }

            Close();
        }

        /// <summary>
        /// Returns the chase button's GameObject; MemQuestChaseBtn is only set in Init, so calling
        /// this earlier fails.
        /// </summary>
        public GameObject GetTutorialBtn()
        {
            return MemQuestChaseBtn.gameObject;
        }

        void CancleDelegate(GameObject obj_, object data_)
        {
            Close();
        }

        /// <summary>
        /// Chooses the quest, then either skips the window or fills it, and only then registers
        /// Close and shows the window through base.Open. The first non-Complete entry in
        /// MemMyQuest's enumeration order wins; if all are Complete the loop leaves MemQuestID
        /// unchanged.
        /// </summary>
        public override void Open()
        {
            CDebug.GetInstance.LeftQuest("4.QuestChase Open!!");
            foreach (var element in CQuestDataManager.GetInstance.MemMyQuest)
            {
                if (element.Value.state != QuestState.QStateType.Complete)
                {
                    CDebug.GetInstance.LeftQuest("5.Not Complete : " + element.Key);
                    MemQuestID = element.Key;
                    break;
                }
            }

            CDebug.GetInstance.LeftQuest("6.MemQuestID = " + MemQuestID);
            // No open quest: the window closes without being shown.
            if (-1 == MemQuestID)
            {
                Close();
                return;
            }
            CDebug.GetInstance.LeftQuest("7.[MemQuestID] = " + CQuestDataManager.GetInstance.MemMyQuest[MemQuestID]);

            // Quests with a condition of type 1, and Success or BeforeSuccess quests that have
            // base data, need no window. Auto-movement starts at once and Open returns before
            // base.Open.
            switch (CQuestDataManager.GetInstance.MemMyQuest[MemQuestID].state)
            {
                case QuestState.QStateType.Questing:
                case QuestState.QStateType.BeforeQuesting:
                    if (CQuestDataManager.GetInstance.MemConditionData.ContainsKey(MemQuestID))
                    {
                        if (CQuestDataManager.GetInstance.MemConditionData[MemQuestID].Type == 1)
                        {
                            CAutoMoveManager.GetInstance.SetDestPointID(CQuestDataManager.GetInstance.MemConditionData[MemQuestID].AutoMoveID);
                            Close();
                            return;
                        }
                    }
                    break;
                case QuestState.QStateType.Success:
                case QuestState.QStateType.BeforeSuccess:
                    if (CQuestDataManager.GetInstance.MemBaseData.ContainsKey(MemQuestID))
                    {
                        CAutoMoveManager.GetInstance.SetDestPointID((int)CQuestDataManager.GetInstance.MemBaseData[MemQuestID].AutoMoveID);
                        Close();
                        return;
                    }
                    break;
            }

            // The title names the NPC whose ID equals SuccessNpc for a Success quest, or GiveNpc
            // otherwise. With several matches the last one wins; with none, the labels keep their
            // previous text.
            var npcList = CMapDataManager.GetInstance.FindNpcInfo();
            if (CQuestDataManager.GetInstance.MemMyQuest[MemQuestID].state == QuestState.QStateType.Success)
            {
                foreach (NpcInfoData element in npcList)
                {
                    if (CQuestDataManager.GetInstance.MemBaseData[MemQuestID].SuccessNpc == element.NpcID)
                    {
                        MemTitleText.text = "[" + element.Name + "] " + CQuestDataManager.GetInstance.MemBaseData[MemQuestID].Name;
                        MemBodyText.text = CQuestDataManager.GetInstance.MemBaseData[MemQuestID].Condition1;
                    }
                }
            }
            else
            {
                foreach (NpcInfoData element in npcList)
                {
                    if (CQuestDataManager.GetInstance.MemBaseData[MemQuestID].GiveNpc == element.NpcID)
                    {
                        MemTitleText.text = "[" + element.Name + "] " + CQuestDataManager.GetInstance.MemBaseData[MemQuestID].Name;
                        MemBodyText.text = CQuestDataManager.GetInstance.MemBaseData[MemQuestID].Condition1;
                    }
                }
            }

            MemColorText.text = CQuestDataManager.GetInstance.GetConditionText(MemQuestID);

            // Portrait index is derived from the finishing NPC's ID even when the quest is not in
            // Success, with NPC 5001 mapping to texture 440, so 5003 gives 442.
            int npcIconNum = (int)(CQuestDataManager.GetInstance.MemBaseData[MemQuestID].SuccessNpc - 5001 + 440);
            MemNpcIcon.sellectTextureNum = npcIconNum;

            // Rewards are scanned in list order, and each row whose code equals the quest ID takes
            // the next slot. SlotNum advances even for reward types with no case, and for item or
            // mercenary lookups that return null; those leave the slot's widgets as they were.
            int SlotNum = 0;
            foreach (var rewardElement in CQuestDataManager.GetInstance.MemRewardData)
            {
                if (MemQuestID == rewardElement.code)
                {
                    switch (rewardElement.RewardType)
                    {
                        // Types 1, 2 and 8 show a fixed icon and a game-text caption followed by
                        // the reward ID. Type 8 leaves the item icon's active state as it is.
                        case 1:
                            MemSlot[SlotNum].MemItemIcon.gameObject.SetActive(true);
                            MemSlot[SlotNum].MemRank.fillAmount = 0;
                            MemSlot[SlotNum].MemItemText.text = COtherGameTextXml.GetInstance.GetGameTextData(1617) + rewardElement.RewardID;
                            MemSlot[SlotNum].MemJobText.text = string.Empty;
                            MemSlot[SlotNum].MemItemIcon.sellectTextureNum = 311;
                            MemSlot[SlotNum].MemJobIcon.gameObject.SetActive(false);
                            MemSlot[SlotNum].MemMercenaryIcon.sellectTextureNum = 0;
                            break;
                        case 2:
                            MemSlot[SlotNum].MemItemIcon.gameObject.SetActive(true);
                            MemSlot[SlotNum].MemRank.fillAmount = 0;
                            MemSlot[SlotNum].MemItemText.text = COtherGameTextXml.GetInstance.GetGameTextData(2169) + rewardElement.RewardID;
                            MemSlot[SlotNum].MemJobText.text = string.Empty;
                            MemSlot[SlotNum].MemItemIcon.sellectTextureNum = 333;
                            MemSlot[SlotNum].MemJobIcon.gameObject.SetActive(false);
                            MemSlot[SlotNum].MemMercenaryIcon.sellectTextureNum = 0;
                            break;
                        case 3:
                            CBaseItem itemData;
                            itemData = COtherXMLParser.GetInstance.GetItemData(rewardElement.RewardID);
                            if (null == itemData)
                            {
                                break;
                            }

                            MemSlot[SlotNum].MemItemIcon.gameObject.SetActive(true);
                            MemSlot[SlotNum].MemItemIcon.sellectTextureNum = itemData.MemUINumber;
                            // Caption is the item name followed by the reward count, formatted
                            // with game text 240.
                            MemSlot[SlotNum].MemItemText.text = itemData.MemItemName + string.Format(COtherGameTextXml.GetInstance.GetGameTextData(240), rewardElement.RewardNunber);
                            MemSlot[SlotNum].MemRank.fillAmount = 0;
                            MemSlot[SlotNum].MemJobText.text = string.Empty;
                            MemSlot[SlotNum].MemJobIcon.gameObject.SetActive(false);
                            MemSlot[SlotNum].MemMercenaryIcon.sellectTextureNum = 0;
                            break;
                        case 6:
                            // A mercenary reward hides the item icon and shows the job text, job
                            // icon, portrait and rank bar instead.
                            var mercData = COtherXMLParser.GetInstance.GetMercenaryData(rewardElement.RewardID);
                            if (mercData != null)
                            {
                                MemSlot[SlotNum].MemJobIcon.gameObject.SetActive(true);
                                MemSlot[SlotNum].MemItemIcon.gameObject.SetActive(false);
                                MemSlot[SlotNum].MemItemText.text = mercData.MemName;
                                string tmpText = string.Empty;
                                switch (mercData.MemJobCode)
                                {
                                    case CHAR_JOB.ASSASSIN:
                                        tmpText = COtherGameTextXml.GetInstance.GetGameTextData(1803);
                                        break;
                                    case CHAR_JOB.SHUMAN:
                                        tmpText = COtherGameTextXml.GetInstance.GetGameTextData(1804);
                                        break;
                                    case CHAR_JOB.WARRIOR:
                                        tmpText = COtherGameTextXml.GetInstance.GetGameTextData(1805);
                                        break;
                                    default:
                                        tmpText = COtherGameTextXml.GetInstance.GetGameTextData(1802);
                                        break;
                                }
                                MemSlot[SlotNum].MemJobText.text = tmpText;
                                // Job icon index is the job code minus one, and the rank bar fills
                                // in sixths, so rank 3 gives 0.5.
                                MemSlot[SlotNum].MemJobIcon.sellectIconNum = (int)mercData.MemJobCode - 1;
                                MemSlot[SlotNum].MemMercenaryIcon.sellectTextureNum = (int)mercData.MemTextureNumber;
                                MemSlot[SlotNum].MemRank.fillAmount = (int)mercData.MemRank / 6f;
                            }
                            break;
                        case 8:
                            MemSlot[SlotNum].MemRank.fillAmount = 0;
                            MemSlot[SlotNum].MemItemText.text = COtherGameTextXml.GetInstance.GetGameTextData(2170) + rewardElement.RewardID;
                            MemSlot[SlotNum].MemJobText.text = string.Empty;
                            MemSlot[SlotNum].MemItemIcon.sellectTextureNum = 338;
                            MemSlot[SlotNum].MemJobIcon.gameObject.SetActive(false);
                            MemSlot[SlotNum].MemMercenaryIcon.sellectTextureNum = 0;
                            break;
                    }
                    ++SlotNum;
                }
            }


            // Registered under this window's name so the GUI manager can close it; Close removes
            // the entry again.
            CNGUIMngr.GetInstance.ADDCloseDelegate(MemWin.name, Close);
            base.Open();
        }

        /// <summary>
        /// Reached from both buttons and from every early exit in Open, so it can run before Open
        /// has added any close delegate.
        /// </summary>
        public override void Close()
        {
            CNGUIMngr.GetInstance.RemoveSoloCloseDelegate(MemWin.name);
            base.Close();

            if (CNGUIMngr.GetInstance.MemGUIList.ContainsKey("NpcTalkWin2"))
            {
                var temp = CNGUIMngr.GetInstance.MemGUIList["NpcTalkWin2"] as CNGUI_NpcTalk;
                if (temp.MemWin != null && true == temp.MemWin.activeInHierarchy)
                    return;
            }
        }

        public override void Update()
        {
        }

        public override void Destroy()
        {
            base.Destroy();
        }
    }
}
