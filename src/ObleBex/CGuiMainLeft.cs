/*
 * Runs the main screen's left-hand panel: it wires the quest-chase, achievement and chatting
 * buttons found among the window's direct children, and keeps the quest-chase button's NPC texture
 * and status mark in step with the player's quest list. Init registers for event messages and
 * binds the click handlers, and then Open and QUEST_UPDATE events refresh the badge and mark. A
 * quest-chase click opens QuestChaseWin and stores the clicked object. AutoMove later uses the
 * first unfinished quest to choose an auto-move destination.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace ObleBex
{
    public class CGUIMainLeft : INGUIWin
    {
        GameObject MemMoveWin;
        GameObject Memobj;
        object Memdata;
        public UIImagesIcon MemViewBtn;
        UIButton MemQuestChaseBtn;
        UITexture MemQuestChase;
        UIImagesIcon MemQuestChaseMark;

        GameObject MemAchievementNew;
        GameObject MemChatting;
        public GameObject MemChattingKira;

        public GameObject MoveWin
        {
            get { return MemMoveWin; }
            set { MemMoveWin = value; }
        }

        /// <summary>
        /// This works only after Init has found the QuestChase child; before that the button field
        /// is null.
        /// </summary>
        public GameObject GetTutorialBtn()
        {
            return MemQuestChaseBtn.gameObject;
        }

        public UITexture GetTexture( UIButton btn_ )
        {
            return btn_.GetComponentInChildren<UITexture>();
        }
        public override void Init()
        {
            CEvtMsgManager.SetFucEventEffect(EvtMessageRecive);

            // Pins the panel to a fixed local position before wiring, and MoveWin then refers to
            // the window's own game object.
            MemWin.transform.localPosition = new Vector3(-639, 361, 0);

            Transform tra = MemWin.transform;
            MemMoveWin = tra.gameObject;
            // Only direct children are matched by name, so a button nested deeper is not wired.
            for (int i = 0; i < tra.childCount; ++i)
            {
                GameObject child = tra.GetChild(i).gameObject;

                switch (child.name)
                {
                    case "QuestChase":
                        {
                            MemQuestChaseBtn = child.GetComponent<UIButton>();
                            MemQuestChaseBtn.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(1793);
                            UIEventListener.Get(MemQuestChaseBtn.gameObject).onClick = MenuClickDelegate;
                            MemQuestChase = GetTexture(MemQuestChaseBtn);
                            MemQuestChaseMark = MemQuestChaseBtn.transform.FindChild("Mark").GetComponent<UIImagesIcon>();

                            foreach (KeyValuePair<int, QuestState> kvp_  in CQuestDataManager.GetInstance.MemMyQuest)
                            {
                                if (kvp_.Value.state == QuestState.QStateType.Complete)
                                    continue;

                                // Every unfinished quest overwrites the index, so the last one in
                                // enumeration order wins. For example, SuccessNpc 5003 gives 5003
                                // - 5001 + 440 = 442.
                                int index = CQuestDataManager.GetInstance.MemBaseData[kvp_.Key].SuccessNpc - 5001 + 440;

                                MemQuestChase.sellectTextureNum = index;
                            }
                        }
                        break;
                    case "Achievement":
                        {
                            MemAchievementNew = child.transform.FindChild("New").gameObject;

                            child.transform.FindChild("Label").GetComponent<UILabel>().text = COtherGameTextXml.GetInstance.GetGameTextData(193);
                            UIEventListener.Get(child).onClick = MenuClickDelegate;
                        }
                        break;
                    case "Chatting":
                        {
                            MemChatting = child.gameObject;
                            UIEventListener.Get(MemChatting).onClick = MenuClickDelegate;
                            
                        }
                        break;
                    case "Chatting_Kira":
                        // This object is only stored here, and no click handler is attached to it.
                        MemChattingKira = child.gameObject;
                        break;
                }
            }
            // Runs after the children are wired. QUEST_UPDATE events are dropped until MemInit is
            // true.
            base.Init();
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        public override void Open()
        {
            base.Open();

            // Refreshes the badge and the quest mark on every open, since they may have changed
            // while the panel was closed.
            SetAchievementActive();
            SetQuestUpdate();
        }

        public override void Close()
        {
            base.Close();
        }

        public override void Update()
        {
        }

        void MenuClickDelegate(GameObject obj_, object data_)
        {
            // Clicks are ignored while the tutorial value is 0. They are also ignored in the town
            // frame while the rank battle manager blocks town UI touch.
            if (CPlayerManager.GetInstance.MyPlayerData.MemTutorial == 0)
            {
                return;
            }

            if ((true == CRankBattleManager.GetInstance.MemTownNonTouchUI) && (CFrameManager.GetInstance.CurrentFrame as CFrameTown) != null)
            {
                return;
            }

            switch (obj_.name)
            {
                case "QuestChase":
                    CDebug.GetInstance.LeftQuest("1.Touch");

                    // Any open UI windows are closed first, so the quest window opens on its own.
                    if (CNGUIMngr.GetInstance.GetCloseUICount() > 0)
                    {
                        CNGUIMngr.GetInstance.CloseAllUICoercively();
                    }

                    //해야 될 퀘스트가 있는지 검색한다. 없을 시에는 Success or BeforeSuccess
                    bool isSuccessed_ = true;

                    // Stops at the first unfinished quest, opens QuestChaseWin and keeps the
                    // clicked object and data for AutoMove.
                    foreach (KeyValuePair<int, QuestState> kvp_ in CQuestDataManager.GetInstance.MemMyQuest)
                    {
                        if (kvp_.Value.state == QuestState.QStateType.Complete)
                            continue;

                        CNGUIMngr.GetInstance.OpenGUI("QuestChaseWin");
                        Memobj = obj_;
                        Memdata = data_;
                        isSuccessed_ = false;
                        break;
                    }
                    //모든 퀘스트를 깻다.
                    if (isSuccessed_ && CQuestDataManager.GetInstance.MemMyQuest.Count == CQuestDataManager.GetInstance.MemBaseData.Count)
                    {
                        // This is reached only when no quest is unfinished and the player holds as
                        // many quests as the base data has. With no unfinished quest but fewer
                        // entries, the click does nothing.
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1638),
                            COtherGameTextXml.GetInstance.GetGameTextData(759),
                            COtherGameTextXml.GetInstance.GetGameTextData(1630),
                            string.Empty, ePopUpWhere.NONE, null);
                    }
                    break;
                case "Achievement":
                    // If the achievement window already exists and is active in the game frame,
                    // the click is dropped instead of opening the window again.
                    if(CNGUIMngr.GetInstance.MemGUIList.ContainsKey("AchievementWin")
                        && null != CNGUIMngr.GetInstance.MemGUIList["AchievementWin"].MemWin
                        && CFrameManager.GetInstance.CurrentFrame as CFrameGame != null)
                    {
                        if( CNGUIMngr.GetInstance.MemGUIList["AchievementWin"].MemWin.activeSelf == true)
                        {
                            return;
                        }
                    }

                    CNGUIMngr.GetInstance.OpenGUI("AchievementWin");
                    break;
                case "Chatting":
                    CNGUIMngr.GetInstance.OpenGUI("ChattingWin");
                    break;
            }
        }

        public void AutoMove()
        {
            // Passes on the object and data kept by the last quest-chase click; both stay null
            // until such a click happens.
            AutoMoveDelegate(Memobj, Memdata);
        }

        void AutoMoveDelegate(GameObject obj, object data_)
        {
            // Only the first unfinished quest is looked at, because the return at the end of the
            // loop body ends the search whatever that quest's state is.
            foreach (KeyValuePair<int, QuestState> kvp_ in CQuestDataManager.GetInstance.MemMyQuest)
            {
                if (kvp_.Value.state == QuestState.QStateType.Complete)
                    continue;

                //퀘스트 상태에 따라 이동할 장소 검색
                switch (CQuestDataManager.GetInstance.MemMyQuest[kvp_.Key].state)
                {
                    case QuestState.QStateType.Questing:
                        if (CQuestDataManager.GetInstance.MemConditionData.ContainsKey(kvp_.Key))
                        {
                            switch (CQuestDataManager.GetInstance.MemConditionData[kvp_.Key].Type)
                            {
                                // Condition types 2, 3 and 7 return without setting a destination.
                                case 2:
                                case 3:
                                case 7:
                                    return;
                            }

                            // A questing quest that has no entry in the condition data leaves the
                            // destination unchanged.
                            CAutoMoveManager.GetInstance.SetDestPointID(CQuestDataManager.GetInstance.MemConditionData[kvp_.Key].AutoMoveID);
                        }
                        break;
                    case QuestState.QStateType.Success:
                        if (CQuestDataManager.GetInstance.MemBaseData.ContainsKey(kvp_.Key))
                        {
                            CAutoMoveManager.GetInstance.SetDestPointID(CQuestDataManager.GetInstance.MemBaseData[kvp_.Key].AutoMoveID);
                        }
                        break;
                    default:
                        break;
                }

                return;
            }
        }

        public void EvtMessageRecive(CEvtMsgManager.eEVENT_MEAAGE_ID eventID_, System.Object parameter0_, System.Object parameter1_)
        {
            switch (eventID_)
            {
                case CEvtMsgManager.eEVENT_MEAAGE_ID.QUEST_UPDATE:

                    // Quest updates are applied only in the town frame and only once the panel is
                    // initialized.
                    if (CFrameManager.GetInstance.CurrentFrame as CFrameTown == null)
                        return;

                    if (MemInit == false)
                        return;

                    SetQuestUpdate();

                    break;
            }
        }
        public GameObject GetTutorialChattingOpenBtn()
        {
            return MemChatting;
        }
        public void SetAchievementActive()
        {
            // Does nothing until Init has found the achievement's New child.
            if (null == MemAchievementNew) return;

            MemAchievementNew.SetActive(CAchievementManager.GetInstance.AchievementIconAlim());
        }

        void SetQuestUpdate()
        {
            if( null == MemQuestChase ) return;
            if (null == MemQuestChaseMark) return;

            bool isSuccessed_ = true;

            // Every unfinished quest sets the index, so the last one wins. isSuccessed_ stays true
            // only if each unfinished quest is in Success or BeforeSuccess, and it also stays true
            // when there are none.
            foreach (KeyValuePair<int, QuestState> kvp_ in CQuestDataManager.GetInstance.MemMyQuest)
            {
                if (kvp_.Value.state == QuestState.QStateType.Complete)
                    continue;

                //완료가 될 수 있는 퀘스트가 어떤 Npc를 찍어야 하는지 표시해 준다.
                int index = CQuestDataManager.GetInstance.MemBaseData[kvp_.Key].SuccessNpc - 5001 + 440;
                MemQuestChase.sellectTextureNum = index;

                if (kvp_.Value.state == QuestState.QStateType.Success)
                    continue;
                if (kvp_.Value.state == QuestState.QStateType.BeforeSuccess)
                    continue;

                isSuccessed_ = false;
            }
            //모든 퀘스트를 깻다.
            if (CQuestDataManager.GetInstance.MemMyQuest.Count == CQuestDataManager.GetInstance.MemBaseData.Count)
            {
                // This compares entry counts, not states: once the player holds as many quests as
                // the base data, the mark is hidden whatever those quests' states are.
                MemQuestChaseMark.gameObject.SetActive(false);
            }
            else
            {
                // Icon 0 means every unfinished quest is Success or BeforeSuccess, and icon 1
                // means any other state. For example, quests that are Complete, Success and
                // Questing out of 10 base entries give icon 1.
                MemQuestChaseMark.sellectIconNum = (isSuccessed_ == true) ? 0 : 1;
                MemQuestChaseMark.gameObject.SetActive(true);
            }
        }
    }
}
