/*
 * Keeps minimap icons and NPC quest marks in step with the player's current zone. When Update sees
 * a new zone ID, it destroys all icons, looks up the UI camera and refreshes every NPC on the map.
 * On every call it then refreshes the player marker and moves or removes monster icons. Init
 * registers EvtMessageRecive, which re-runs NpcUpdate only for the NPCs that a quest or NPC event
 * touches. MemNpcList and MemNowMapID are shared by all of these paths.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ObleBex;

public class CGUIMiniMap 
{
    /// <summary>
    /// Parent transform for monster icons created by MonsterUpdate(monIcon_).
    /// </summary>
    GameObject MemMapImg = null;
    /// <summary>
    /// Cached by InitPosition; the name search runs only while this is null.
    /// </summary>
    Camera MemUICam = null;

    /// <summary>
    /// Icons currently shown. Each CNpc.MemUniqueID holds an NPC ID or a monster's map unique ID,
    /// and the cleanup code matches against that.
    /// </summary>
    public List<MiniNPC>    MemNpcList  = new List<MiniNPC>();
    /// <summary>
    /// Starts at uint.MaxValue so the first Update with a spawned player sees a different zone ID
    /// and builds the icons.
    /// </summary>
    public uint             MemNowMapID = uint.MaxValue;

    /// <summary>
    /// Shared with every monster icon through Init, and refreshes the player marker on each Update.
    /// </summary>
    CMiniMap                MemMiniMap  = new CMiniMap();

    public CGUIMiniMap()
    {
    }

    public void Init()
    {
        // Registered before the first Update so quest and NPC events raised from then on reach
        // this instance.
        CEvtMsgManager.SetFucEventEffect(EvtMessageRecive);
        
        // If the player is not spawned yet, this returns early; because MemNowMapID is unchanged,
        // a later Update still does the rebuild.
        Update();
    }

    public void Destroy()
    {
    }

    public void Open()
    {
    }

    public void Close()
    {
    }
   
    public void Update()
    {
        // 데이터가 없으면
        if (AllObjectManager.GetInstance.MemObjectList.ContainsKey(CPlayerManager.GetInstance.MyID) == false)
        {
            return; // 그냥 무시
        }

        // The player entry can exist before its scene object; both the rebuild and the live
        // refresh wait until it does.
        if (null == AllObjectManager.GetInstance.MemObjectList[CPlayerManager.GetInstance.MyID].MemGameObject)
        {
            return;
        }

        // 맵 아이디 비교해서 변경시에
        if (MemNowMapID != CMapDataManager.GetInstance.MemZone.ID)
        {
            // The ID is stored before rebuilding. If a lookup below returns null, this zone is not
            // rebuilt again, and only this call skips the live refresh.
            MemNowMapID = CMapDataManager.GetInstance.MemZone.ID;

            // 클리어
            for (int I = 0; I < MemNpcList.Count; I++)
            {
                // Only the scene objects are destroyed here; the list is emptied in one step
                // afterwards.
                GameObject.Destroy(MemNpcList[I].Obj);
            }

            MemNpcList.Clear();

            InitPosition();


            // 재생성
            List<IMapObject> NPC_List = CMapDataManager.GetInstance.FindNpcInfo();
            // Returning here also skips the portal pass and this call's player and monster
            // refresh.
            if (null == NPC_List)
            {
                return;
            }

            // Each element is cast to NpcInfoData; an element of another type would throw
            // InvalidCastException.
            foreach (NpcInfoData NpcData in NPC_List)
            {
                NpcUpdate(NpcData);
            }

            if (CMapDataManager.GetInstance.MemObjDB.ContainsKey("ControlTriggerData"))
            {
                foreach (IMapObject iMapObject in CMapDataManager.GetInstance.MemObjDB["ControlTriggerData"])
                {
                    GameObject obj = iMapObject.MyObj as GameObject;

                    if (null != obj)
                    {
                    }
                }
            }



            // Portal data is read only after every NPC has been refreshed.
            List<IMapObject> Portal_List = CMapDataManager.GetInstance.FindPotalData();
            if (null == Portal_List)
            {
                return;
            }

            foreach (PortalData PortalData in Portal_List)
            {
                PortalUpdate(PortalData);
            }
        }

        // 실시간 갱신
        MemMiniMap.PlayerUpdate();

        // Runs on every call, whether or not the zone changed.
        MonsterUpdate();
    }

    /// <summary>
    /// NPC 업데이트 
    /// </summary>
    /// <param name="npcicon_"></param>
    public void NpcUpdate(NpcInfoData npcicon_)
    {
        // 마크 생성 
        GameObject Effect       = null;
        ulong      ChaarcterID  = 0;

        // Takes the first zone object whose object code equals the NPC ID. If none matches, Effect
        // stays null and ChaarcterID stays 0.
        foreach(KeyValuePair<ulong,CZoneObject> CZoneObject in AllObjectManager.GetInstance.MemObjectList)
        {
            if(npcicon_.NpcID == CZoneObject.Value.MemObjectData.MemObjectCode)
            {
                Effect      = CZoneObject.Value.MemGameObject;
                ChaarcterID = CZoneObject.Value.MemObjectData.MemID;
                break;
            }
        }

        // Dummy_ID에 NickName 부착 
        Transform Dummy_ID = null;

        // 이펙트의 더미 계산으로 위치 계산 
        if (null != Effect)
        {
            // Searches the NPC's whole hierarchy for the child named Dummy_ID; it anchors the
            // NPC's nickname label.
            Dummy_ID = CGUIPrefabManager.GetInstance.FindChildALL(Effect.transform, "Dummy_ID");

            // Children named exactly "UI_NickName(Clone)" are skipped. Only the first other label
            // whose CNickName dummy is this NPC's Dummy_ID is destroyed.
            for (int I = 0; I < CNickNameManager.GetInstance.GetCamera().transform.childCount; ++I )
            {
                Transform child = CNickNameManager.GetInstance.GetCamera().transform.GetChild(I);

                if("UI_NickName(Clone)" != child.name)
                {
                    CNickName CN = child.GetComponent<CNickName>();

                    if(null != CN)
                    {
                        // 더미값의 일치여부 
                        if(Dummy_ID == CN.MemDummyID)
                        {
                            // The label is removed at once instead of at the end of the frame.
                            UnityEngine.Object.DestroyImmediate(child.gameObject, true);
                            break;
                        }
                    }
                }
            }
        }


        // 리스트 클리어
        foreach(MiniNPC nodePopup in MemNpcList)
        {
            // Removes at most one Quest icon for this NPC. Breaking right after Remove is
            // required, because changing the list ends the foreach enumerator.
            if (npcicon_.NpcID == nodePopup.CNpc.MemUniqueID &&
                nodePopup.type == MINI_MAP_ICON.Quest)
            {
                GameObject.Destroy(nodePopup.Obj);
                MemNpcList.Remove(nodePopup);
                break;
            }
        }


        // 성공 
        if (false == SuccessMarkUpdate(ChaarcterID, Dummy_ID, npcicon_))
        {
            // If no quest counts as complete at this NPC, its SUCCESS sign is cleared.
            CNpcSignManager.GetInstance.CloerSignMark(ChaarcterID, (int)QUEST_SIGN.SUCCESS);
        }


        // Shop icons are removed the same way, one per call.
        foreach(MiniNPC nodePopup in MemNpcList)
        {
            if (npcicon_.NpcID == nodePopup.CNpc.MemUniqueID && 
                nodePopup.type == MINI_MAP_ICON.Shop)
            {
                GameObject.Destroy(nodePopup.Obj);
                MemNpcList.Remove(nodePopup);
                break;
            }
        }
    }

    // 몬스터 업데이트
    void MonsterUpdate(MonsterMapInfoData monIcon_)
    {
        // 데이터 넣을 준비 
        if (0 < monIcon_.Type)
        {
            // A Type of 0 or less adds no icon.
            MiniNPC data = new MiniNPC();

            UnityEngine.Object obj = null;

            bool  BOSS  = false;

            // Types of 20000 and above are marked as bosses; for example, 20500 sets BOSS and
            // 19999 does not.
            if (20000 <= monIcon_.Type)
            {
                BOSS = true;
            }

            if (null == obj)
            {
                return;
            }

            GameObject miniObj = GameObject.Instantiate(obj) as GameObject;

            data.CNpc = miniObj.AddComponent<CMiniMapNPC>();
            data.CNpc.Init(monIcon_.Position, BOSS, MemMiniMap);
            data.Obj = miniObj;
            data.CNpc.MemUniqueID = monIcon_.UniqueID;
            miniObj.transform.parent = MemMapImg.transform;

            MemNpcList.Add(data);
        }
    }

    // 포탈 업데이트 
    void PortalUpdate(PortalData porIcon_)
    {
        if (null != porIcon_.MyObj)
        {
        }
    }

    void DungeonUpdate(DungeonInData dunIcon_)
    {
        if (null != dunIcon_.MyObj)
        {
        }
    }

    // 이팩트와 업데이트 패스 
    bool SuccessMarkUpdate(ulong objID, Transform dummy_, NpcInfoData npcicon_)
    {
        // The first quest that IsSuccess reports for this NPC creates a SUCCESS mark and returns
        // true; no match, or an empty MemBaseData, returns false.
        foreach (KeyValuePair<int, QuestBaseData> QuestBase in CQuestDataManager.GetInstance.MemBaseData) 
        {
            if(CQuestDataManager.GetInstance.IsSuccess(QuestBase.Value, npcicon_.NpcID))
            {
                CreateQuestMark(objID, (int)QUEST_SIGN.SUCCESS);
                return true; 
            }
        }

        return false;
    }

    /// <summary>
    /// Returns true at the first quest that IsQuesting reports for this NPC's code, and false
    /// otherwise.
    /// </summary>
    bool QuestingUpdate(uint objID, Transform dummy_, NpcInfoData npcicon_)
    {
        foreach (KeyValuePair<int, QuestBaseData> QuestBase in CQuestDataManager.GetInstance.MemBaseData)
        {
            if (CQuestDataManager.GetInstance.IsQuesting(QuestBase.Value, npcicon_.NpcID))
            {
                foreach(KeyValuePair<ulong,CZoneObject> AllObject in AllObjectManager.GetInstance.MemObjectList)
                {
                    if(AllObject.Value.MemObjectData.MemObjectCode == npcicon_.NpcID)
                    {
                        break;
                    }
                }

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns true at the first quest that IsExclamation reports for this NPC's code, and false
    /// otherwise.
    /// </summary>
    bool ExclamationMarkUpdate(uint objID_, Transform dummy_, NpcInfoData npcicon_)
    {
        foreach (KeyValuePair<int, QuestBaseData> QuestBase in CQuestDataManager.GetInstance.MemBaseData)
        {
            if (CQuestDataManager.GetInstance.IsExclamation(QuestBase.Value, npcicon_.NpcID))
            {
                return true;
            }
        }

        return false;
    }

    // 엔피시 마크 생성팩토리
    void CreateQuestMark(ulong objID_, int state_)
    {
        // Creates a sign only when the current one differs, so repeated calls with the same state
        // leave the mark untouched.
        if (state_ != CNpcSignManager.GetInstance.GetSignMark(objID_))
        {
            CNpcSignManager.GetInstance.CreateSignMark(objID_, state_);
        }
    }

    // 몬스터 전용 미니맵 업데이트 
    void MonsterUpdate()
    {
        // For each icon, finds the spawned monster whose MemMapUniqID equals the icon's
        // MemUniqueID; non-monsters and objects without a scene object are skipped.
        foreach (MiniNPC node in MemNpcList)
        {
            foreach (KeyValuePair<ulong, CZoneObject> node2 in AllObjectManager.GetInstance.MemObjectList)
            {
                CZoneMonster monster_ = node2.Value as CZoneMonster;
                if (null == monster_)
                {
                    continue;
                }

                if (monster_.MemGameObject == null)
                {
                    continue;
                }

                if (node.CNpc.MemUniqueID == monster_.Data.MemMapUniqID)
                {
                    // 소멸
                    if (monster_.MemObjectData.MemAction == eACTION_STATE.DIED)
                    {
                        // A dead monster's icon is destroyed and removed. The return ends the
                        // whole pass because the list changed, so the remaining icons move on the
                        // next call.
                        GameObject.Destroy(node.Obj);

                        MemNpcList.Remove(node);
                        return;
                    }

                    if (null != monster_.MemGameObject) 
                    {
                        // Passes the world position and active state to the icon, then break goes
                        // on to the next icon.
                        node.CNpc.SetPos(monster_.MemGameObject.transform.position, monster_.MemGameObject.activeSelf);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Picks the first camera in Camera.allCameras named "Camera". If none matches, MemUICam stays
    /// null and the search runs again on the next map change.
    /// </summary>
    void InitPosition()
    {
        if (null == MemUICam)
        {
            foreach (Camera node in Camera.allCameras)
            {
                // 이름으로 찾는게 좋을 듯 
                if ("Camera" == node.name)
                {
                    MemUICam = node;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Maps STAGE_TYPE values to labels; any other value comes back as its number, for example 7
    /// returns "7".
    /// </summary>
    public string Stage(int state_)
    {
        switch (state_)
        {
            case (int)STAGE_TYPE.EASY:
                return "(Easy)";
            case (int)STAGE_TYPE.NORMAL:
                return "(Normal)";
            case (int)STAGE_TYPE.HARD:
                return "(Hard)";
            case (int)STAGE_TYPE.HELL:
                return "(Hell)";
            default :
                return state_.ToString();
        }
    }

    public void EvtMessageRecive(CEvtMsgManager.eEVENT_MEAAGE_ID eventID_, System.Object parameter0_, System.Object parameter1_)
    {
        switch (eventID_)
        {
            case CEvtMsgManager.eEVENT_MEAAGE_ID.CREATE_MY_CHARATER :
                if(null == this)
                {
                    CEvtMsgManager.DelFucEventEffect(EvtMessageRecive);
                    return;
                }
                break;

            // A new quest list can change any NPC's state, so every NPC on the map is refreshed.
            case CEvtMsgManager.eEVENT_MEAAGE_ID.QUEST_LIST:
                {
                    List<IMapObject> NPC_List = CMapDataManager.GetInstance.FindNpcInfo();
                    if (null == NPC_List)
                    {
                        return;
                    }

                    foreach (NpcInfoData NpcData in NPC_List)
                    {
                        NpcUpdate(NpcData);
                    }
                }
                break;

            case CEvtMsgManager.eEVENT_MEAAGE_ID.QUEST_UPDATE:
            case CEvtMsgManager.eEVENT_MEAAGE_ID.NPC_CREATE:
                {
                    // The first parameter is unboxed as ushort, and a boxed value of another type
                    // throws InvalidCastException. 0 means no NPC was given.
                    ushort NpcCode = 0;
                    if (null != parameter0_)
                    {
                        NpcCode = (ushort)parameter0_;
                    }

                    // -1 means no quest was given; any boxed value other than int would throw on
                    // unboxing.
                    int    QuestID = -1;
                    if (null != parameter1_)
                    {
                        QuestID = (int)parameter1_;
                    }

                    if (null == this)
                    {
                        CEvtMsgManager.DelFucEventEffect(EvtMessageRecive);
                        return;
                    }

                    // NPC 진행 상태 변화가 발생했다면 
                    if (0 < NpcCode)
                    {
                        // If an NPC with this code is on the map, only that NPC is refreshed and
                        // any quest ID is ignored. If none is found, handling falls through to the
                        // quest check.
                        List<IMapObject> NpcList = CMapDataManager.GetInstance.FindNpcInfo();
                        if (null == NpcList)
                        {
                            return;
                        }

                        foreach (NpcInfoData NpcData in NpcList)
                        {
                            if (NpcCode == NpcData.NpcID)
                            {
                                NpcUpdate(NpcData);
                                return;
                            }
                        }
                    }

                    // QUEST 진행 상태 변화가 발생했다면
                    if (-1 < QuestID)
                    {
                        // Quest IDs missing from MemBaseData are ignored.
                        if (CQuestDataManager.GetInstance.MemBaseData.ContainsKey(QuestID))
                        {
                            List<IMapObject> NpcList = CMapDataManager.GetInstance.FindNpcInfo();
                            if (null == NpcList)
                            {
                                return;
                            }

                            // Refreshes the NPC that completes the quest, then the NPC that gives
                            // it. If one NPC does both, it is refreshed twice.
                            int SNpc = CQuestDataManager.GetInstance.MemBaseData[QuestID].SuccessNpc;
                            foreach (NpcInfoData NpcData in NpcList)
                            {
                                if (SNpc == NpcData.NpcID)
                                {
                                    NpcUpdate(NpcData);
                                    break;
                                }
                            }

                            int GNpc = CQuestDataManager.GetInstance.MemBaseData[QuestID].GiveNpc;
                            foreach (NpcInfoData NpcData in NpcList)
                            {
                                if (GNpc == NpcData.NpcID)
                                {
                                    NpcUpdate(NpcData);
                                    break;
                                }
                            }

                            // 선퀘스트가 해당 퀘스트 ID와 일치하는 후퀘스트 주는 사람만 
                            foreach (KeyValuePair<int, QuestBaseData> QuestBase in CQuestDataManager.GetInstance.MemBaseData)
                            {
                                // Also refreshes the giver of each follow-up quest. For example,
                                // when quest 10 changes, a quest whose CompleteQuest is 10 and
                                // whose GiveNpc is 300 gets NPC 300 refreshed.
                                if (QuestID == QuestBase.Value.CompleteQuest)
                                {
                                    foreach (NpcInfoData NpcData in NpcList)
                                    {
                                        if (QuestBase.Value.GiveNpc == NpcData.NpcID)
                                        {
                                            NpcUpdate(NpcData);
                                            break;
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
                break;
        }
    }
}
