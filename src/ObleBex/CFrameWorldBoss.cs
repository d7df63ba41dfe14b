/*
 * Runs one world-boss fight on top of the dungeon frame. Initialize fills the shared
 * AllObjectManager with the local party, up to two friend parties and one boss, then queues step
 * functions on MemFucActionList. Those steps spawn the models, place the camera, fade in, play the
 * boss entrance and tell the server the player has entered. Each step returns true when its work
 * is done and false while it still waits. The fight itself runs in CBattleWorldBoss, which reports
 * back through UpdateEvent. Every end path stops the MemDungeonTime counter, copies it to
 * CWorldBossManager and opens the "ClearWin" UI. Release puts back the camera settings that were
 * saved while the models were created.
 */
using ServerModule;
using System.Collections.Generic;
using System.Linq;
using AsyncSocketSampleApp;
using ServerNet.Protocol.Tcp;

namespace ObleBex
{
    /// <summary>
    /// Object keys in AllObjectManager follow one scheme. The local party uses 0 to 3. Friend
    /// parties use 10 to 13 and 20 to 23. The boss uses MemWorldBossID, so no two objects share a
    /// key.
    /// </summary>
    public class CFrameWorldBoss : CFrameDungeon
    {
        /// <summary>
        /// ProgressCreateChar adds one to this for each object it builds and resets it to 0 when
        /// the loop ends. Initialize also resets it before queuing that step.
        /// </summary>
        private int MemCreateCharCount;
        /// <summary>
        /// An absolute UnityEngine.Time.time deadline, set by ProgressCreateChar to three seconds
        /// after the models are built. ProgressReady compares the current time against it.
        /// </summary>
        private float MemReadyTime;

        /// <summary>
        /// Key of the boss in AllObjectManager. StartBattle, the appear steps and the death step
        /// all look the boss up by this value. UpdateEvent uses the literal 30 instead, so the two
        /// must stay equal.
        /// </summary>
        public static uint MemWorldBossID   = 30;

        /// <summary>
        /// The camera's field of view, near clip and far clip from before this frame changed them.
        /// ProgressCreateChar saves them just before overriding them, and Release writes them back.
        /// </summary>
        private float MemOldCmrFov;
        private float MemOldCmrNearClipPlane;
        private float MemOldCmrFarClipPlane;
        /// <summary>
        /// Seconds spent in the fight. Update adds the frame delta while MemDungeonTimeOn is true.
        /// Every end path clears the flag and copies the total to CWorldBossManager.MemDungeonTime.
        /// </summary>
        private float MemDungeonTime;
        private bool MemDungeonTimeOn;
        // 배틀전투 매니저
        private CBattleWorldBoss MemBattleManager;
        // 카메라 관리 매니저
        private CCameraWorldBoss MemCameraMove;
        /// <summary>
        /// Passed to the boss's SetAbilityData in CreateWorldMonster. StartBattle can later replace
        /// the boss's total HP with a positive server value.
        /// </summary>
        private float MemBossStartHP;
        /// <summary>
        /// The battle manager receives UpdateEvent as its callback, so the "BattleEnd" and
        /// "BattleImmediatelyEnd" events it raises are handled by this frame's own switch.
        /// </summary>
        public CFrameWorldBoss()
            : base()
        {
            MemName = "Frame_Battle"; // 인디시팅 프레임이라는 뜻
            MemCreateCharName = "-dg";
            MemBattleManager = new CBattleWorldBoss(UpdateEvent);
            MemCameraMove = new CCameraWorldBoss();
        }

        /// <summary>
        /// A positive bosshp_ overwrites the boss's total HP. Zero or a negative value keeps the HP
        /// set in CreateWorldMonster. The cast result is used without a null check, so the boss
        /// must already be registered whenever bosshp_ is positive.
        /// </summary>
        public void StartBattle(int bosshp_)
        {
            CZoneBattleMonster boss = AllObjectManager.GetInstance.Find(MemWorldBossID) as CZoneBattleMonster;
            if (bosshp_ > 0)
            {
                boss.SetTotalHP(bosshp_);
            }
            // Battle start is placed on the step queue instead of being called directly, so
            // CBattleWorldBoss.Start runs from the frame's queue.
            this.MemFucActionList.AddNewFunList(ProgressBattleStart);
        }

        /// <summary>
        /// Calls the battle manager without a null check. Release sets that manager to null, so
        /// this must only be called before Release.
        /// </summary>
        public void StopBattle()
        {
            this.MemBattleManager.EndImmediatelyBattle();
        }

        /// <summary>
        /// Passes the server's boss HP, the count and the damage ranking list straight to the
        /// battle manager. Like StopBattle, it needs the manager to still exist.
        /// </summary>
        public void UpdateWorldBossHP(int bosshp_, byte count_, List<stDamageInfo> damageRankList_)
        {
            this.MemBattleManager.UpdateWorldBossHP(bosshp_, count_, damageRankList_);
        }

        /// <summary>
        /// Queues the escape ending so it runs from the step queue rather than inside the caller.
        /// </summary>
        public void EscapeWorlBossInLoading()
        {
            this.MemFucActionList.AddNewFunList(ProgressEscapeWorlBossInLoading);
        }

        /// <summary>
        /// Queues the death ending, which sends the reward request and plays the death animation
        /// and sound.
        /// </summary>
        public void DiedWorlBossInLoading()
        {
            this.MemFucActionList.AddNewFunList(ProgressDiedWorlBossInLoading);
        }

        /// <summary>
        /// Has a GameObject-and-data signature, and ignores both arguments. It queues the same
        /// escape step as EscapeWorlBossInLoading.
        /// </summary>
        public void EscapeWorlBossInLoadingALL(UnityEngine.GameObject obj, object data_)
        {
            this.MemFucActionList.AddNewFunList(ProgressEscapeWorlBossInLoading);
        }

        // 로딩 완료했나?
        public override bool PrevLoading()
        {
            // A four-stage state machine kept in MemGamePrevState: start the fade, build the zone
            // bundle, load the battle UI textures, then create the battle prefab. Each call moves
            // forward at most one stage, so a load takes at least four calls. Only the call that
            // finishes stage 3 returns true.
            switch (this.MemGamePrevState)
            {
                case 0:
                    CFadeInOutManager.GetInstance.FadeInStart();
                    this.MemGamePrevState = 1;
                    break;
                case 1:
                    float value = CMapLoadManager.GetInstance.CreateZoneBundle();
                    // Stays in stage 1 until CreateZoneBundle reports exactly 1.0. A progress
                    // value of 0.999 keeps the method polling.
                    if (value == 1.0f)
                        this.MemGamePrevState = 2;
                    break;
                case 2:
                    if (CNGUIMngr.GetInstance.BattleUiLoadTexture())
                        this.MemGamePrevState = 3;
                    break;
                case 3:
                    if (CNGUIMngr.GetInstance.CreateBattlePrefab())
                    {
                        // Setting the state back to 0 lets a later load start again from the fade.
                        this.MemGamePrevState = 0;
                        return true;
                    }
                    break;
            }
            return false;
        }

        // 초기화
        public override void Initialize()
        {
            // 초기화는 unity 함수로 안만든다.
            // 컴포넌트로 만들것도 아니니까
            // 만들고자 하는 Component 가 unity 함수 사용이 없고 Update 가능하면 컴포넌트로 만든다.
            // 만들고자 하는 Component 가 unity 함수 사용이 있으면 GameObject 로 만든다.

            // 게임씬 맵 로딩
            base.Initialize();

            // Runs before any characters are created, because creating them sends team and skill
            // UI data into this manager.
            MemBattleManager.Initialize();

            // Order of creation: own party (keys 0 to 3), then the friend passive check, then the
            // friend parties, then the boss. ProgressCreateChar later builds models for every
            // object registered here.
            CreateCharacter();
            FriendTeambuffCheck();  //프렌드 패시브 check
            CreateFriendCharacter();

            CreateWorldMonster();

            // The queue order is: build the models and set the camera, fade in, start the boss
            // entrance, wait for it to finish and notify the server, then turn on the battle
            // camera. ProgressReady is not queued here.
            MemCreateCharCount = 0;
            MemFucActionList.AddNewFunList(ProgressCreateChar);
            MemFucActionList.AddNewFunList(FadeInStart);
            MemFucActionList.AddNewFunList(FadeUpdate);
            MemFucActionList.AddNewFunList(ProgressWorldBossAppearStart);
            MemFucActionList.AddNewFunList(ProgressWorldBossAppear);
            MemFucActionList.AddNewFunList(MemCameraMove.BattleCameraOn);
            // Uses the zone's fog ambient color as the scene ambient light.
            UnityEngine.RenderSettings.ambientLight = CMapDataManager.GetInstance.MemZone.FogAmbient;

            // Clears the dungeon-cleared flag. The X2G_BT_ZONEREWARD_ACK handler sets it again for
            // qualifying zones.
            CClearItemData.GetInstance.SetMemDungeonClear(false);
            // 클리어 UI
            CUI_DungeonClear uiScript = new CUI_DungeonClear();
            // Every end path reads MemGUIList["ClearWin"] and casts it to CUI_DungeonClear, so
            // this registration must happen before any ending can run.
            CNGUIMngr.GetInstance.SetUIClass("ClearWin", uiScript);

            CSettingManager.GetInstance.SetFrameChange();

            CNGUIMngr.GetInstance.SetUIClass("WBRewardPopupWin", new CGUIWBRewardPopup());

            // Resets the world-boss death-packet flag for this session.
            CMessengerManager.GetInstance.MemIsSendPacketDiedWorldBoss = false;
            // The fight timer starts here. Update keeps adding to it until an end path switches it
            // off.
            MemDungeonTime = 0.0f;
            MemDungeonTimeOn = true;
        }

        /// <summary>
        /// Applies friend passives only when at least one friend is listed. Count is read directly,
        /// so MemFriendList must be non-null at this point.
        /// </summary>
        private void FriendTeambuffCheck()
        {
            if( CWorldBossManager.GetInstance.MemFriendList.Count > 0)
            {
                CTeamBuffManager.GetInstance.FriendPassiveCheck(CWorldBossManager.GetInstance.MemFriendList);
            }
        }

        /// <summary>
        /// 내 캐릭터들 만들기
        /// </summary>
        public void CreateCharacter()
        {
            // Four start slots in a row at z = -10, three units apart from x = 4.5 down to -4.5.
            // Slot 0 is the player and slots 1 to 3 are the mercenaries. The row's midpoint sits
            // 10 units in front of the boss, which stands at the origin.
            List<CDungeonAutoMoveData> zoneAutoMoveDataList = new List<CDungeonAutoMoveData>();

            zoneAutoMoveDataList.Add(new CDungeonAutoMoveData(0, new UnityEngine.Vector3(4.5f, 0.0f, -10.0f), UnityEngine.Vector3.zero));
            zoneAutoMoveDataList.Add(new CDungeonAutoMoveData(1, new UnityEngine.Vector3(1.5f, 0.0f, -10.0f), UnityEngine.Vector3.zero));
            zoneAutoMoveDataList.Add(new CDungeonAutoMoveData(2, new UnityEngine.Vector3(-1.5f, 0.0f, -10.0f), UnityEngine.Vector3.zero));
            zoneAutoMoveDataList.Add(new CDungeonAutoMoveData(3, new UnityEngine.Vector3(-4.5f, 0.0f, -10.0f), UnityEngine.Vector3.zero));

            // 나
            CZoneBattleMyChar player = new CZoneBattleMyChar();
            // If no character data is found for the player's object code, this whole block is
            // skipped. The bare player object is still registered further down.
            CCharacterData characterData = COtherXMLParser.GetInstance.GetCharacterData(CPlayerManager.GetInstance.MyPlayerData.MemObjectCode);
            if (characterData != null)
            {
                // ID 는 CPlayerManager 참조
                player.MemObjectData = new CMyCharacter();
                player.MemObjectData.MemID = 0;             // 어차피 클라이언트 전용
                player.MemObjectData.MemObjectCode = CPlayerManager.GetInstance.MyPlayerData.MemObjectCode;
                player.MemObjectData.MemNickName = CPlayerManager.GetInstance.MyPlayerData.MemNickName;

                player.MemTeam = eBattleTeam.MY;
                player.MemGroupNumber = 0;
                player.MemBattleOrder = 0;
                player.MemCurrentPosition = zoneAutoMoveDataList[0].MemStartPosition;
                player.MemForward = zoneAutoMoveDataList[0].MemStartForward;

                player.MemObjectData.MemLevel = CPlayerManager.GetInstance.MyPlayerData.GetLevel();             // 어차피 클라이언트 전용

                // Base abilities come from the character data at the player's level. Each equipped
                // item is then applied by index from 0 up to the LINQ Count of the equipment list.
                player.SetAbilityData(characterData, player.MemObjectData.MemLevel);       
                int count = CGUIInventoryMngr.GetInstance.GetMyEquipItems().Count();
                for (int i = 0; i < count; ++i)
                {
                    player.SetItemAbilityData(CGUIInventoryMngr.GetInstance.GetMyEquipItem(i));
                }

                // The player fills team UI order 0, with no mercenary rank and an enchant of 0.
                MemBattleManager.SetTeamUI(eBattleTeam.MY, player.MemBattleOrder, characterData.MemSmallUINumber, player.MemObjectData.MemID, player.MemObjectData.MemLevel, eMercenartRank.NONE, 0, characterData.MemGeneralSkill, characterData.MemPuIncreaseAct);

                (player.MemObjectData as CMyCharacter).equipData = CPlayerManager.GetInstance.MyPlayerData.equipData;  

                // 스킬 설정.
                player.MemGeneralAttack = characterData.MemGeneralSkill;
                player.MemAttribute = characterData.MemAttribute;
                player.MemAttributeValue = characterData.MemAttributeValue;

                // Two chosen active-skill slots. An empty slot is skipped. The UI slot index is
                // the choice index, so an empty slot 0 leaves UI slot 0 unset while slot 1 still
                // fills index 1.
                for (ushort i = 0; i < 2; ++i)
                {
                    CSkillData skillData = CGUIInventoryMngr.GetInstance.GetChoiceSkillData(i);
                    if (skillData == null)
                        continue;                

                    player.MemSkillList.Add(new CZoneBattle.CBattleObjentSkillData((ushort)skillData.MemSkillCode, (ushort)skillData.MemProbSucesee, skillData.MemIncreaseactTime));
                    MemBattleManager.SetTeamSkillUI(eBattleTeam.MY, player.MemBattleOrder, i, player.MemObjectData.MemID, (ushort)skillData.MemSkillCode, skillData.MemIncreaseactTime, skillData.MemImageNum);
                }

                // 패시브는 서버에서 값을 넣어 준다.
                for (ushort i = 0; i < 2; ++i)
                {
                    CPassiveSkill passiveData = CGUIInventoryMngr.GetInstance.GetPs_ChoiceSkillData(i);
                    if (passiveData == null)
                        continue;

                    player.MemMyPassiveSkillList.Add(passiveData);
                 }

                // Scale is the resolution ratio multiplied by the value of effect-size entry 2. If
                // that entry is missing, the scale stays unchanged.
                CEffectSizeData effect = COtherXMLParser.GetInstance.GetEffectSizeData(2);  
                if (effect != null)
                    player.MemScaleSize = cResolution.GetInstance.GetComputRadio() * effect.MemScaleValue;
            }


            //용병
            CSoldierDataBase[] soldiers = new CSoldierDataBase[3];
            soldiers[0] = cRegistSoldier.GetInstance.GetData(1);
            soldiers[1] = cRegistSoldier.GetInstance.GetData(2);
            soldiers[2] = cRegistSoldier.GetInstance.GetData(3);
            
            AllObjectManager.GetInstance.UpdateObject(player);

            // 용병은 3가지
            for (byte i = 1; i < zoneAutoMoveDataList.Count; ++i)
            {
                // 용병
                CZoneBattleMercenary mercenary = new CZoneBattleMercenary();

                // An empty soldier slot still gets a placeholder: it has a position and an empty
                // GameObject named "Player"+i, but no object data. It is added straight to
                // MemObjectList under key i. Dictionary.Add throws if that key already exists, so
                // key i must be free.
                if (soldiers[i - 1] == null)
                {
                    mercenary.MemTeam = eBattleTeam.MY;
                    mercenary.MemGroupNumber = 0;
                    mercenary.MemBattleOrder = i;
                    mercenary.MemCurrentPosition = zoneAutoMoveDataList[i].MemStartPosition;
                    mercenary.MemForward = zoneAutoMoveDataList[i].MemStartForward;

                    mercenary.MemCreateObjectState = CZoneObject.eCreatObjectState.None;
                    mercenary.MemCharacterLoadState = CZoneObject.eCharacterLoadState.None;

                    mercenary.MemGameObject = new UnityEngine.GameObject("Player" + i);
                    mercenary.MemGameObject.transform.position = mercenary.MemCurrentPosition;
                    mercenary.MemGameObject.transform.forward = mercenary.MemForward;

                    AllObjectManager.GetInstance.MemObjectList.Add(i, mercenary);
                }
                else
                {
                    mercenary.MemTeam = eBattleTeam.MY;
                    mercenary.MemGroupNumber = 0;
                    mercenary.MemBattleOrder = i;
                    // A filled slot uses key i, as the placeholder would, so slots 1 to 3 never
                    // collide with the player's key 0.
                    mercenary.MemObjectData = new CSummoner();
                    mercenary.MemObjectData.MemID = i;
                    mercenary.MemObjectData.MemObjectCode = (ushort)soldiers[i - 1].mercenaryBase_.MemId;
                    mercenary.MemObjectData.MemNickName = soldiers[i - 1].mercenaryBase_.MemName;

                    mercenary.MemCurrentPosition = zoneAutoMoveDataList[i].MemStartPosition;
                    mercenary.MemForward = zoneAutoMoveDataList[i].MemStartForward;

                    mercenary.SetAbilityData(soldiers[i - 1].mercenaryBase_, soldiers[i - 1].level, soldiers[i - 1].enchant_);

                    // The soldier's slot_ value picks which of the three soldier equipment getters
                    // is applied. A value outside 1 to 3 applies no equipment.
                    if (soldiers[i-1].slot_ == 1)
                    {
                        int cnt1 = CGUIInventoryMngr.GetInstance.GetSoldierOneEquipItem().Count();
                        for (int j = 0; j < cnt1; ++j)
                        {
                            mercenary.SetItemAbilityData(CGUIInventoryMngr.GetInstance.GetSoldierOneEquipItem((byte)j));
                        }
                    }
                    if (soldiers[i - 1].slot_ == 2)
                    {
                        int cnt2 = CGUIInventoryMngr.GetInstance.GetSoldierOneEquipItem().Count();
                        for (int j = 0; j < cnt2; ++j)
                        {
                            mercenary.SetItemAbilityData(CGUIInventoryMngr.GetInstance.GetSoldierTwoEquipItem((byte)j));
                        }
                    }
                    if (soldiers[i - 1].slot_ == 3)
                    {
                        int cnt3 = CGUIInventoryMngr.GetInstance.GetSoldierOneEquipItem().Count();
                        for (int j = 0; j < cnt3; ++j)
                        {
                            mercenary.SetItemAbilityData(CGUIInventoryMngr.GetInstance.GetSoldierThreeEquipItem((byte)j));
                        }
                    }

                    AllObjectManager.GetInstance.UpdateObject(mercenary);
                    // Mercenary team UI uses the base texture number, rank and enchant. The order
                    // i matches the formation slot.
                    MemBattleManager.SetTeamUI(eBattleTeam.MY, i, (int)soldiers[i-1].mercenaryBase_.MemTextureNumber, mercenary.MemObjectData.MemID, soldiers[i - 1].level, soldiers[i - 1].mercenaryBase_.MemRank, soldiers[i - 1].enchant_, soldiers[i - 1].mercenaryBase_.MemGeneralAttack, soldiers[i - 1].mercenaryBase_.MemIncreaseAct);

                    // 임시 값.
                    mercenary.MemGeneralAttack = soldiers[i - 1].mercenaryBase_.MemGeneralAttack;
                    mercenary.MemAttribute = soldiers[i-1].mercenaryBase_.MemAttribute;
                    mercenary.MemAttributeValue = soldiers[i-1].mercenaryBase_.MemAttributeValue;

                    // The UI slot index j is the position in the mercenary's base skill list. An
                    // entry with no skill data leaves a gap rather than moving later skills
                    // forward.
                    for (ushort j = 0; j < soldiers[i - 1].mercenaryBase_.MemSkillList.Count; ++j)
                    {
                        CSkillData skillData = COtherXMLParser.GetInstance.GetSkillData(soldiers[i-1].mercenaryBase_.MemSkillList[j]);
                        if (skillData == null)
                            continue;

                        mercenary.MemSkillList.Add(new CZoneBattle.CBattleObjentSkillData((ushort)skillData.MemSkillCode, (ushort)skillData.MemProbSucesee, skillData.MemIncreaseactTime));
                        MemBattleManager.SetTeamSkillUI(eBattleTeam.MY, mercenary.MemBattleOrder, j, mercenary.MemObjectData.MemID, soldiers[i - 1].mercenaryBase_.MemSkillList[j], skillData.MemIncreaseactTime, skillData.MemImageNum);
                    }

                    for (ushort j = 0; j < soldiers[i - 1].mercenaryBase_.MemPassiveSkill.Count; ++j)
                    {
                        CPassiveSkill passiveData = COtherXMLParser.GetInstance.GetPassiveSkill(soldiers[i-1].mercenaryBase_.MemPassiveSkill[j]);
                        if (passiveData == null)
                            continue;

                        mercenary.MemMyPassiveSkillList.Add(passiveData);
                    }
                    // MemPlayerData is set to the same object data instance that was built above.
                    mercenary.MemPlayerData = mercenary.MemObjectData;

                    // Scale is looked up by the mercenary's own scale type, not the fixed entry
                    // the player uses.
                    CEffectSizeData effect = COtherXMLParser.GetInstance.GetEffectSizeData(soldiers[i-1].mercenaryBase_.MemScaleType);
                    if (effect != null)
                        mercenary.MemScaleSize = cResolution.GetInstance.GetComputRadio() * effect.MemScaleValue;  
                }
            }
        }

        /// <summary>
        /// With no friend list, no friend parties are created.
        /// </summary>
        public void CreateFriendCharacter()
        {
            if (CWorldBossManager.GetInstance.MemFriendList == null)
                return;

            // Formation 0 is a row at x = -10 facing +x, because a 90-degree turn about up maps
            // forward (0,0,1) to (1,0,0). In formation 1, neighbouring slots differ by (1.5, 0,
            // -2.598), a step of 3 units. The 240-degree turn gives a facing of about (-0.866, 0,
            // -0.5), which is at right angles to that step. The row's midpoint, (8.66, 0, 5.0), is
            // 10 units from the origin, and the facing points straight at the boss there.
            List<List<CDungeonAutoMoveData>> zoneAutoMoveDataListList = new List<List<CDungeonAutoMoveData>>();
            zoneAutoMoveDataListList.Add(new List<CDungeonAutoMoveData>());
            zoneAutoMoveDataListList[0].Add(new CDungeonAutoMoveData(0, new UnityEngine.Vector3(-10.0f, 0.0f, -4.5f), UnityEngine.Quaternion.AngleAxis(90.0f, UnityEngine.Vector3.up) * UnityEngine.Vector3.forward));
            zoneAutoMoveDataListList[0].Add(new CDungeonAutoMoveData(1, new UnityEngine.Vector3(-10.0f, 0.0f, -1.5f), UnityEngine.Quaternion.AngleAxis(90.0f, UnityEngine.Vector3.up) * UnityEngine.Vector3.forward));
            zoneAutoMoveDataListList[0].Add(new CDungeonAutoMoveData(2, new UnityEngine.Vector3(-10.0f, 0.0f, 1.5f), UnityEngine.Quaternion.AngleAxis(90.0f, UnityEngine.Vector3.up) * UnityEngine.Vector3.forward));
            zoneAutoMoveDataListList[0].Add(new CDungeonAutoMoveData(3, new UnityEngine.Vector3(-10.0f, 0.0f, 4.5f), UnityEngine.Quaternion.AngleAxis(90.0f, UnityEngine.Vector3.up) * UnityEngine.Vector3.forward));

            zoneAutoMoveDataListList.Add(new List<CDungeonAutoMoveData>());
            zoneAutoMoveDataListList[1].Add(new CDungeonAutoMoveData(0, new UnityEngine.Vector3(6.410255f, 0.0f, 8.897114f), UnityEngine.Quaternion.AngleAxis(240.0f, UnityEngine.Vector3.up)*UnityEngine.Vector3.forward));
            zoneAutoMoveDataListList[1].Add(new CDungeonAutoMoveData(1, new UnityEngine.Vector3(7.910255f, 0.0f, 6.299037f), UnityEngine.Quaternion.AngleAxis(240.0f, UnityEngine.Vector3.up) * UnityEngine.Vector3.forward));
            zoneAutoMoveDataListList[1].Add(new CDungeonAutoMoveData(2, new UnityEngine.Vector3(9.410254f, 0.0f, 3.700961f), UnityEngine.Quaternion.AngleAxis(240.0f, UnityEngine.Vector3.up) * UnityEngine.Vector3.forward));
            zoneAutoMoveDataListList[1].Add(new CDungeonAutoMoveData(3, new UnityEngine.Vector3(10.91025f, 0.0f, 1.102884f), UnityEngine.Quaternion.AngleAxis(240.0f, UnityEngine.Vector3.up) * UnityEngine.Vector3.forward));

            // Friend i takes formation i, so at most two friends are placed. A short list or a
            // null entry leaves that formation empty.
            for (int i = 0; i < zoneAutoMoveDataListList.Count; ++i)
            {
                if (CWorldBossManager.GetInstance.MemFriendList.Count <= i)
                    continue;

                CMyFriendData friendData = CWorldBossManager.GetInstance.MemFriendList[i];
                if (friendData == null)
                    continue;

                SetFriendCharacter( i, friendData, zoneAutoMoveDataListList[i]);
            }

            if (CWorldBossManager.GetInstance.MemFriendList.Count <= 0)
                return;
        }

        /// <summary>
        /// nCnt is the formation index. Group numbers are nCnt+1, so the own party stays group 0
        /// and the friends are groups 1 and 2.
        /// </summary>
        public void SetFriendCharacter(int nCnt, CMyFriendData frienddta_ ,List<CDungeonAutoMoveData> fristAutoData_)
        {
            CZoneBattleMyChar friend = new CZoneBattleMyChar();
            CCharacterData characterData = COtherXMLParser.GetInstance.GetCharacterData(frienddta_.MemFriendJob);
            if (characterData != null)
            {
                friend.MemTeam = eBattleTeam.MY;
                friend.MemGroupNumber = nCnt + 1;
                friend.MemBattleOrder = 0;
                friend.MemObjectData = new CMyCharacter();

                // For each equipped item, the friend records its item code in equipData and also
                // has that item's ability applied.
                for (int i = 0; i < frienddta_.FriendEquipItemList.Count; ++i)  
                {   
                    _stItemData tempItem;     
                    tempItem = new _stItemData();  
                    tempItem.itemcode_ = (ushort)frienddta_.FriendEquipItemList[i].MemBaseItem.MemItemCode;      
                    (friend.MemObjectData as CMyCharacter).equipData.Add(tempItem);      
                    friend.SetItemAbilityData(frienddta_.FriendEquipItemList[i]);      
                }          

                // The friend leader's key is 10 for nCnt 0 and 20 for nCnt 1. Its mercenaries add
                // 1 to 3 on top.
                friend.MemObjectData.MemID = (uint)(10 + 10 * nCnt);
                friend.MemObjectData.MemObjectCode = (ushort)characterData.MemCharacterCode;
                friend.MemObjectData.MemNickName = frienddta_.MemFriendNick;

                friend.MemCurrentPosition = fristAutoData_[0].MemStartPosition;
                friend.MemForward = fristAutoData_[0].MemStartForward;

                friend.SetAbilityData(characterData, frienddta_.MemFriendLevel);


                // The entries are indexes into characterData.MemSkillList. The first out-of-range
                // index stops the loop. For example, with 4 skills and indexes [1, 5, 2], skill 1
                // is added, the loop stops at 5, and index 2 is never reached.
                for (ushort i = 0; i < frienddta_.MemActiveSkillList.Count; ++i)     
                {
                    if (characterData.MemSkillList.Count <= frienddta_.MemActiveSkillList[i])       
                        break;         

                    CSkillData skillData = COtherXMLParser.GetInstance.GetSkillData(characterData.MemSkillList[frienddta_.MemActiveSkillList[i]]);     
                    if (skillData == null) 
                        continue;       

                    friend.MemSkillList.Add(new CZoneBattle.CBattleObjentSkillData(skillData));
                }      

                // Passive indexes also point into characterData.MemSkillList, and the code found
                // there is passed to GetPassiveSkill. An out-of-range index stops the loop in the
                // same way.
                for (ushort i = 0; i < frienddta_.MemPassiveSkillList.Count; ++i) 
                {
                    if (characterData.MemSkillList.Count <= frienddta_.MemPassiveSkillList[i])      
                        break;      
                    CPassiveSkill passiveData = COtherXMLParser.GetInstance.GetPassiveSkill(characterData.MemSkillList[frienddta_.MemPassiveSkillList[i]]);     
                    if (passiveData == null)    
                        continue;     

                    friend.MemMyPassiveSkillList.Add(passiveData);        
                }            

                CEffectSizeData effect = COtherXMLParser.GetInstance.GetEffectSizeData(2); 
                if (effect != null)      
                    friend.MemScaleSize = cResolution.GetInstance.GetComputRadio() * effect.MemScaleValue;          
            }  
            else  
            {
                // When no character data exists for the friend's job code, the job code is logged.
                // The empty friend object is still registered on the next statement.
                UnityEngine.Debug.LogError("characterData != null = " + frienddta_.MemFriendJob);
            }

            AllObjectManager.GetInstance.UpdateObject(friend);

            // j is the formation slot (1 to 3) and i is the index into the friend's mercenary list
            // (0 to 2), giving the pairs (0,1), (1,2) and (2,3). A friend with fewer mercenaries
            // leaves the later slots empty, and no placeholder is created.
            byte j = 1;
            for (byte i = 0; j < fristAutoData_.Count; ++j, ++i)
            {
                if (frienddta_.MercenaryList.Count <= i)
                    continue;
                
                CMercenaryBase mercenaryData = frienddta_.MercenaryList[i].MemMercenary;     

                // 용병2
                CZoneBattleMercenary mercenary = new CZoneBattleMercenary();
                mercenary.MemTeam = eBattleTeam.MY;
                mercenary.MemGroupNumber = nCnt + 1;
                mercenary.MemBattleOrder = j;           
                mercenary.MemObjectData = new CSummoner();   
                // Example: friend nCnt 1, slot 2 gives the key 2 + 10 + 10 = 22.
                mercenary.MemObjectData.MemID = (uint)(j + 10 + (10 * nCnt));
                mercenary.MemObjectData.MemObjectCode = (ushort)mercenaryData.MemId;
                mercenary.MemObjectData.MemNickName = mercenaryData.MemName;

                mercenary.MemCurrentPosition = fristAutoData_[j].MemStartPosition;
                mercenary.MemForward = fristAutoData_[j].MemStartForward;

                mercenary.SetAbilityData(mercenaryData, frienddta_.MercenaryList[i].MemLevel, (byte)frienddta_.MercenaryList[i].MemEnchant);
                // Each non-null equipment entry of the friend's mercenary is applied. Null entries
                // are skipped.
                for (int k = 0; k < frienddta_.MercenaryList[i].EquipItemList.Count; ++k)   
                {     
                    if(frienddta_.MercenaryList[i] == null)
                        continue;                                                

                    if(frienddta_.MercenaryList[i].EquipItemList[k] == null)
                        continue;  

                    COwnItem passiveData = frienddta_.MercenaryList[i].EquipItemList[k];
                    mercenary.SetItemAbilityData(passiveData);  
                }    

                mercenary.MemGeneralAttack = mercenaryData.MemGeneralAttack;
                mercenary.MemAttribute = mercenaryData.MemAttribute;
                mercenary.MemAttributeValue = mercenaryData.MemAttributeValue;
                    
                for (ushort k = 0; k < mercenaryData.MemSkillList.Count; ++k)
                {
                    CSkillData skillData = COtherXMLParser.GetInstance.GetSkillData(mercenaryData.MemSkillList[k]);
                    if (skillData == null)
                        continue;        

                    // Friend mercenary skills are added to the object only. No team skill UI is
                    // set for them.
                    mercenary.MemSkillList.Add(new CZoneBattle.CBattleObjentSkillData((ushort)skillData.MemSkillCode, (ushort)skillData.MemProbSucesee, skillData.MemIncreaseactTime));

                }         

                for (ushort k = 0; k < mercenaryData.MemPassiveSkill.Count; ++k)  
                {
                    CPassiveSkill passiveData = COtherXMLParser.GetInstance.GetPassiveSkill(mercenaryData.MemPassiveSkill[k]);
                    if (passiveData == null)    
                        continue;

                    mercenary.MemMyPassiveSkillList.Add(passiveData);
                }

                
                CEffectSizeData effect = COtherXMLParser.GetInstance.GetEffectSizeData(mercenaryData.MemScaleType); 
                if (effect != null)      
                    mercenary.MemScaleSize = cResolution.GetInstance.GetComputRadio() * effect.MemScaleValue;              
                
                AllObjectManager.GetInstance.UpdateObject(mercenary);
            }
        }

        /// <summary>
        /// 몬스터 만들기
        /// </summary>
        public void CreateWorldMonster()
        {
            // The monster code depends on the current room's boss type and level. If no monster
            // data exists for it, no boss is registered, and the appear steps find nothing and
            // finish at once.
            int monsterCode = CWorldBossManager.GetInstance.GetBossLevel(CWorldBossManager.GetInstance.MemNowRoom.bosstype, CWorldBossManager.GetInstance.MemNowRoom.level);
            CMonsterData monsterData = COtherXMLParser.GetInstance.GetMonsterData(monsterCode);
            if (monsterData == null)
                return;


            CZoneBattleMonster monster = new CZoneBattleMonster();
            // Create
            monster.MemTeam = eBattleTeam.ENEMY;
            monster.MemBattleOrder = 0;
            monster.MemMonsterBooty = 1;

            monster.MemObjectData = new CMonster();
            // The boss is stored under MemWorldBossID. Every later lookup of the boss uses this
            // key.
            monster.MemObjectData.MemID = MemWorldBossID;
            monster.MemObjectData.MemObjectCode = (ushort)monsterCode;
            monster.MemObjectData.MemNickName = monsterData.MemName;
            monster.MemObjectData.MemLevel = CWorldBossManager.GetInstance.MemNowRoom.level;

            // The width and attribute value are fixed here. Only the attribute type, scale and
            // skills come from the monster data.
            monster.MemWidthSize = 2.0f;
            monster.MemScale = monsterData.MemScale;            
            monster.SetAbilityData(monsterData, MemBossStartHP);
            // The boss stands at the origin facing -z, which is toward the own party's row at z =
            // -10.
            monster.MemCurrentPosition = UnityEngine.Vector3.zero;
            monster.MemForward = -UnityEngine.Vector3.forward;
            monster.MemAttribute = monsterData.MemAttribute;
            monster.MemAttributeValue = 20;

            // The boss is registered before its skill lists are filled.
            AllObjectManager.GetInstance.UpdateObject(monster);

            monster.MemGeneralAttack = monsterData.MemGeneralSkill;
            for (ushort i = 0; i < monsterData.MemSkillList.Count; ++i)
            {
                CSkillData skillData = COtherXMLParser.GetInstance.GetSkillData(monsterData.MemSkillList[i]);
                if (skillData == null)
                    continue;

                monster.MemSkillList.Add(new CZoneBattle.CBattleObjentSkillData((ushort)skillData.MemSkillCode, (ushort)skillData.MemProbSucesee, skillData.MemIncreaseactTime));
            }

            for (ushort i = 0; i < monsterData.MemPassiveList.Count; ++i)
            {
                CPassiveSkill passiveData = COtherXMLParser.GetInstance.GetPassiveSkill(monsterData.MemPassiveList[i]);
                if (passiveData == null)
                    continue;

                monster.MemMyPassiveSkillList.Add(passiveData);
            }

            CEffectSizeData effect = COtherXMLParser.GetInstance.GetEffectSizeData(monsterData.MemScaleType);
            if (effect != null)
                monster.MemScaleSize = cResolution.GetInstance.GetComputRadio() * effect.MemScaleValue;  
        }
        /// <summary>
        /// 로드된 캐릭터 만들기
        /// </summary>
        private bool ProgressCreateChar()
        {
            // The foreach casts every value to CZoneBattle, so every entry in MemObjectList must
            // be of that type, or the cast throws.
            Dictionary<ulong, CZoneObject> list = AllObjectManager.GetInstance.MemObjectList;
            foreach (CZoneBattle value in list.Values)
            {
                // This step always returns true and runs once. An object whose CreateObject
                // returns false is skipped and this step does not retry it.
                if (value.CreateObject() == false)
                    continue;


                // The boss gets a larger trigger sphere (centre height 3, radius 3), and its
                // shadow is scaled by three times its scale size. Every other object gets centre
                // height 1 and radius 0.8. All of them are put on the "Player" layer.
                if (value is CZoneBattleMonster)
                {
                    UnityEngine.SphereCollider boxCol = value.MemGameObject.AddComponent<UnityEngine.SphereCollider>();
                    boxCol.center = new UnityEngine.Vector3(0.0f, 3.0f, 0.0f);
                    boxCol.radius = 3.0f;
                    boxCol.isTrigger = true;

                    value.MemShadow.transform.localScale *= value.MemScaleSize * 3.0f;
                }
                else
                {
                    UnityEngine.SphereCollider boxCol = value.MemGameObject.AddComponent<UnityEngine.SphereCollider>();
                    boxCol.center = new UnityEngine.Vector3(0.0f, 1.0f, 0.0f);
                    boxCol.radius = 0.8f;
                    boxCol.isTrigger = true;
                }

                value.MemGameObject.layer = UnityEngine.LayerMask.NameToLayer("Player");

                // Each named child transform is searched for only when it has not already been
                // set, so values assigned earlier are kept.
                if (value.MemDummyID == null)
                {
                    UnityEngine.Transform dumyID = CGUIPrefabManager.GetInstance.FindChildALL(value.MemGameObject.transform, "Dummy_ID");
                    if (dumyID != null)
                        value.MemDummyID = dumyID;
                }

                if (value.MemDummyBody == null)
                {
                    UnityEngine.Transform dumyBody = CGUIPrefabManager.GetInstance.FindChildALL(value.MemGameObject.transform, "Bip01 Spine");
                    if (dumyBody != null)
                        value.MemDummyBody = dumyBody;
                }

                if (value.MemDummyDamage == null)
                {
                    UnityEngine.Transform dummyDamage = CGUIPrefabManager.GetInstance.FindChildALL(value.MemGameObject.transform, "Dummy_DAMAGE");
                    if (dummyDamage != null)
                        value.MemDummyDamage = dummyDamage;
                }

                if (value.MemDummyAttack == null)
                {
                    UnityEngine.Transform dummyAttack = CGUIPrefabManager.GetInstance.FindChildALL(value.MemGameObject.transform, "Dummy_ATTACK");
                    if (dummyAttack != null)
                        value.MemDummyAttack = dummyAttack;
                }
                // 컬라이더 설정.
                if (value.MemBoxCollider == null)
                {
                    // When a "Box_collider" child exists, its collider is kept but switched off,
                    // set to non-trigger, and its GameObject is deactivated.
                    UnityEngine.Transform boxCol = CGUIPrefabManager.GetInstance.FindChildALL(value.MemGameObject.transform, "Box_collider");
                    if (boxCol != null)
                    {
                        value.MemBoxCollider = boxCol.collider;
                        value.MemBoxCollider.enabled = false;
                        value.MemBoxCollider.isTrigger = false;
                        boxCol.gameObject.SetActive(false);
                    }
                }

                MemCreateCharCount++;

            }
            MemCreateCharCount = 0;

            // Example: if models finish at Time.time 12.0, MemReadyTime becomes 15.0.
            // ProgressReady returns true once the time passes 15.0.
            MemReadyTime = UnityEngine.Time.time + 3.0f;

            //--------------------카메라 설정.

            CCameraZoom[] cmrList = CGameCameraManager.GetInstance.MemCurrentCamera.gameObject.GetComponents<CCameraZoom>();
            foreach (var each in cmrList)
            {
                if (null != each)
                {
                    UnityEngine.Object.Destroy(each);
                }
            }

            float fov = 0.0f;
            UnityEngine.Vector3 targetPos = UnityEngine.Vector3.zero;
            UnityEngine.Vector3 targetDir = UnityEngine.Vector3.zero;

            // A camera preset per boss type. Types 2 and 6 sit further back at z = -10.8, and the
            // other listed types use z = -8.553595. An unlisted type keeps a field of view of 0
            // and zero position and rotation.
            switch (CWorldBossManager.GetInstance.MemNowRoom.bosstype)
            {
                case 1://카브룽
                    targetPos.Set(0.0f, 1.790782f, -8.553595f);
                    targetDir.Set(350.2197f, 0.0f, 0.0f);
                    fov = 55.0f;
                    break;
                case 2://프리킬라
                    targetPos.Set(0.0f, 1.800000f, -10.8f);
                    targetDir.Set(350.2197f, 0.0f, 0.0f);
                    fov = 55.0f;
                    break;
                case 3://구슬
                    targetPos.Set(0.0f, 1.790782f, -8.553595f);
                    targetDir.Set(350.2197f, 0.0f, 0.0f);
                    fov = 55.0f;
                    break;
                case 4:
                    targetPos.Set(0.0f, 1.790782f, -8.553595f);
                    targetDir.Set(350.2197f, 0.0f, 0.0f);
                    fov = 55.0f;
                    break;
                case 5:
                    targetPos.Set(0.0f, 1.790782f, -8.553595f);
                    targetDir.Set(350.2197f, 0.0f, 0.0f);
                    fov = 55.0f;
                    break;
                case 6:
                    targetPos.Set(0.0f, 1.800000f, -10.8f);
                    targetDir.Set(350.2197f, 0.0f, 0.0f);
                    fov = 55.0f;
                    break;
                case 7:
                    targetPos.Set(0.0f, 1.790782f, -8.553595f);
                    targetDir.Set(350.2197f, 0.0f, 0.0f);
                    fov = 55.0f;
                    break;
                case 8:
                    targetPos.Set(0.0f, 1.790782f, -8.553595f);
                    targetDir.Set(350.2197f, 0.0f, 0.0f);
                    fov = 55.0f;
                    break;                                                            
            }

            // These are read before the field of view and clip planes are changed two statements
            // below. Reading them after would save the override instead of the original values.
            MemOldCmrFov = CGameCameraManager.GetInstance.MemCurrentCamera.fieldOfView;
            MemOldCmrNearClipPlane = CGameCameraManager.GetInstance.MemCurrentCamera.nearClipPlane;
            MemOldCmrFarClipPlane = CGameCameraManager.GetInstance.MemCurrentCamera.farClipPlane;
            
            CGameCameraManager.GetInstance.MemCurrentCamera.fieldOfView = fov;

            CGameCameraManager.GetInstance.MemCurrentCamera.transform.position = targetPos;


            // An x angle of 350.2197 degrees equals about -9.78 degrees of pitch. The other two
            // axes are zero.
            CGameCameraManager.GetInstance.MemCurrentCamera.transform.localRotation = UnityEngine.Quaternion.Euler(targetDir);

            // Near and far clip planes are fixed for the fight. Release restores the saved values.
            CGameCameraManager.GetInstance.MemCurrentCamera.nearClipPlane = 3.0f;
            CGameCameraManager.GetInstance.MemCurrentCamera.farClipPlane = 2000.0f;
            
            
            return true;
        }

        /// <summary>
        /// Returns false while the fade is still running. On the frame it finishes, the UI cameras
        /// at indexes 3 and 2 are activated, if they exist.
        /// </summary>
        private bool FadeUpdate()
        {
            if (CFadeInOutManager.GetInstance.Update())
            {
                UnityEngine.Camera ujCamera = CNGUIMngr.GetInstance.GetUICamera(3);
                if (null != ujCamera)
                {
                    ujCamera.gameObject.SetActive(true);
                }

                UnityEngine.Camera btCamera = CNGUIMngr.GetInstance.GetUICamera(2);
                if (null != btCamera)
                {
                    btCamera.gameObject.SetActive(true);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// The comparison is strict, so this returns true only after the current time has passed
        /// MemReadyTime. Initialize does not queue this step.
        /// </summary>
        private bool ProgressReady()
        {
            // 생성 준비 시간
            if (MemReadyTime < UnityEngine.Time.time)
            {
                return true;
            }
            return false;
        }


        private bool ProgressWorldBossAppearStart()
        {
            // Hands the current camera, a target position, Euler angles and a field of view of 45
            // to the camera mover before the entrance animation starts.
            MemCameraMove.Init( CGameCameraManager.GetInstance.MemCurrentCamera, new UnityEngine.Vector3(7.320873f, 4.304628f, -18.55362f), new UnityEngine.Vector3(7.89698f, 336.3471f, -2.154869E-07f), 45.0f);

            CZoneObject zoneObjectData = AllObjectManager.GetInstance.Find(MemWorldBossID);
            // A missing boss or missing animation support ends the step with true, so the queue
            // moves on without the entrance.
            if (zoneObjectData == null)
                return true;

            if (null == zoneObjectData.MemAnimationSupport)
                return true;

            zoneObjectData.MemAnimationSupport.Push("Appear");
            string bgmSound = CWorldBossManager.GetInstance.GetBossSound(CWorldBossManager.GetInstance.MemNowRoom.bosstype, 2);  //충성구
            // The sound plays only when GetBossSound returns a non-empty name.
            if (bgmSound != string.Empty)
               CSoundPlayerManager.GetInstance.OneShotPlay(bgmSound);

            return true;
        }

        private bool ProgressWorldBossAppear()
        {
            CZoneObject zoneObjectData = AllObjectManager.GetInstance.Find(MemWorldBossID);
            if (zoneObjectData == null)
                return true;

            if (null == zoneObjectData.MemAnimationSupport)
                return true;

            // Returns false while "Appear" is still playing, so the queue waits here. Once it
            // ends, the boss switches to "Wait", the camera tween stops and the camera goes back
            // to MemCameraMove.MemOldPos.
            if (zoneObjectData.MemAnimationSupport.isPlaying("Appear") == false)
            {
                zoneObjectData.MemAnimationSupport.Push("Wait");

                iTween.Stop(CGameCameraManager.GetInstance.MemCurrentCamera.gameObject);
                CGameCameraManager.GetInstance.MemCurrentCamera.transform.position = MemCameraMove.MemOldPos;

                // The server learns of entry only after the entrance finishes, using the current
                // room's charpk.
                FrmClient.GetInstance.OnEnterWorldBoss( CWorldBossManager.GetInstance.MemNowRoom.charpk );

                return true;
            }
            return false;
        }

        /// <summary>
        /// Ends as not won: the second flag of SDungeonClearInputData is the same win flag that
        /// DungeonClear passes. The step also requests damage info, marks a time-out, stops the
        /// timer and queues ProgressBattleEnd.
        /// </summary>
        public bool ProgressEscapeWorlBossInLoading()
        {
            // 보스 도망갔다~ 퇴장
            FrmClient.GetInstance.OnRequestWorldBossDamageinfo(CWorldBossManager.GetInstance.MemNowRoom.charpk);
            CWorldBossManager.GetInstance.MemWorldBossTimeOut = true;

            MemDungeonTimeOn = false;
            CWorldBossManager.GetInstance.MemDungeonTime = MemDungeonTime;

            SDungeonClearInputData input = new SDungeonClearInputData(true, false, false, false);
            (CNGUIMngr.GetInstance.MemGUIList["ClearWin"] as CUI_DungeonClear).MemData = input;
            CNGUIMngr.GetInstance.OpenGUI("ClearWin");

            MemFucActionList.AddNewFunList(ProgressBattleEnd);

            return true;
        }

        /// <summary>
        /// Ends as won: the last boss HP is set to 0 and a reward is requested with the battle id
        /// before the clear window opens.
        /// </summary>
        public bool ProgressDiedWorlBossInLoading()
        {
            //보스 죽었다
            FrmClient.GetInstance.OnRequestWorldBossDamageinfo( CWorldBossManager.GetInstance.MemNowRoom.charpk );
            CWorldBossManager.GetInstance.MemLastBossHP = 0.0f;

            FrmClient.GetInstance.OnWorldBossReward(CWorldBossManager.GetInstance.MemWorldBossBattleId);

            MemDungeonTimeOn = false;
            CWorldBossManager.GetInstance.MemDungeonTime = MemDungeonTime;

            SDungeonClearInputData input = new SDungeonClearInputData(true, true, false, false);
            (CNGUIMngr.GetInstance.MemGUIList["ClearWin"] as CUI_DungeonClear).MemData = input;
            CNGUIMngr.GetInstance.OpenGUI("ClearWin");


            // 보스 머즈 사운드.
            CZoneObject zoneObject = AllObjectManager.GetInstance.Find(MemWorldBossID);
            // Each early return below skips only the death animation or sound. The clear window is
            // already open by then.
            if (zoneObject == null)
                return true;

            if (null == zoneObject.MemAnimationSupport)
                return true;

            zoneObject.MemAnimationSupport.Push("Die");

            // GameObject.Find returns null when nothing is named "SoundManager", and GetComponent
            // is then called on null. A GameObject with that name must exist in the scene.
            Soundmanager soundManager = UnityEngine.GameObject.Find("SoundManager").GetComponent<Soundmanager>();
            if (soundManager == null)
                return true;

            CMonsterData monsterData = COtherXMLParser.GetInstance.GetMonsterData(zoneObject.MemObjectData.MemObjectCode);
            if (monsterData == null)
                return true;

            // The death sound is found through the boss's monster data, and its sound entry is
            // looked up by the data's death-sound id.
            CGameSoundData sound = CGameSoundXMLParser.GetInstance.GetSoundData(monsterData.MemDieSnd);
            if (sound == null)
                return true;

            soundManager.OneShotPlay(sound.MemUseSoundName);
            return true;
        }

        private bool ProgressBattleStart()
        {
            // Starts the battle manager and finishes in one call.
            MemBattleManager.Start();
            return true;
        }

        /// <summary>
        /// 전투 끝.
        /// </summary>
        private bool ProgressBattleEnd()
        {
            // Clears the world random skill buff and the friend passive list, then clears the
            // battle manager. The manager is used without a null check, so this step must run
            // before Release.
            if( CBuffManager.GetInstance.MemWorldRandomSkill != null)
            {
                CBuffManager.GetInstance.MemWorldRandomSkill = null;
            }
            CTeamBuffManager.GetInstance.MemFriendPassiveSkill.Clear();

            MemBattleManager.Clear();

            return true;
        }

        /// <summary>
        /// Safe to call after Release: when the manager is gone, nothing happens.
        /// </summary>
        public void BattleManagerClear()
        {
            if (MemBattleManager == null)
                return;

            MemBattleManager.ReconnectClear();
        }

        /// <summary>
        /// 해제
        /// </summary>
        public override bool Release()
        {
            // Character assets and player IDs are cleared first. The battle manager is released
            // and set to null, so Update, NetRecivePacket and IsDiedBoss skip it or report a dead
            // boss afterwards.
            CLoadCharacterManager.GetInstace.MercenaryAssetClear();
            CLoadCharacterManager.GetInstace.MemPlayerID.Clear();

            if (MemBattleManager != null)
            {
                MemBattleManager.Release();
                MemBattleManager = null;
            }
            // Writes back the values saved in ProgressCreateChar. This assumes that step ran
            // before Release.
            CGameCameraManager.GetInstance.MemCurrentCamera.fieldOfView = MemOldCmrFov;
            CGameCameraManager.GetInstance.MemCurrentCamera.nearClipPlane = MemOldCmrNearClipPlane;
            CGameCameraManager.GetInstance.MemCurrentCamera.farClipPlane = MemOldCmrFarClipPlane;

            // 씬 리소스 삭제
            return base.Release();
        }

        /// <summary>
        /// Unity Update 함수
        /// </summary>
        public override void Update()
        {
            // Order each frame: base frame (including the step queue), every zone object, the
            // battle manager if it exists, then the timer.
            base.Update();

            AllObjectManager.GetInstance.Update();
            if (MemBattleManager != null)
            {
                MemBattleManager.Update();
            }

            if (MemDungeonTimeOn)
            {
                // Example: 60 frames at 0.0167 seconds add about 1.0 second.
                MemDungeonTime += UnityEngine.Time.deltaTime;
            }
        }

        public override void LateUpdate()
        {
            base.LateUpdate();
            AllObjectManager.GetInstance.LateUpdate();
        }
        /// <summary>
        /// 이벤트
        /// </summary>
        public override void UpdateEvent(object kind_, object data_)
        {
            // A kind that is not a string becomes null. A switch on a null string matches no case,
            // so the event goes to the base handler.
            string kind = kind_ as string;
            switch (kind)
            {
                case "BattleEnd":
                    CBuffManager.GetInstance.DefaultBuff(2);
                    bool win = System.Convert.ToDouble(data_) <= 0.0;
                    // ProgressBattleEnd is queued before the no-clear step, so the battle cleanup
                    // step goes on the queue before the no-clear step.
                    MemFucActionList.AddNewFunList(ProgressBattleEnd);

                    CWorldBossManager.GetInstance.MemLastBossHP = (float)System.Convert.ToDouble(data_);
                    if (win == false)
                        MemFucActionList.AddNewFunList(ProgressDungeonNoClear);
                    else
                        DungeonClear(win);

                    break;
                case "BattleImmediatelyEnd":
                    CBuffManager.GetInstance.DefaultBuff(2);
                    // The boss's current total HP is stored as the last boss HP. If no boss is
                    // found, the previous value is kept.
                    CZoneBattle boss = AllObjectManager.GetInstance.Find(30) as CZoneBattle;
                    if (boss != null)
                    {
                        CWorldBossManager.GetInstance.MemLastBossHP = boss.GetTotalHP();
                    }
                    
                    // 받을 정보 다받았으니 콘텐츠 종료 후 창 띄우기
                    FrmClient.GetInstance.OnRequestWorldBossDamageinfo(CWorldBossManager.GetInstance.MemNowRoom.charpk);
                    CWorldBossManager.GetInstance.MemWorldBossTimeOut = true;

                    MemDungeonTimeOn = false;
                    CWorldBossManager.GetInstance.MemDungeonTime = MemDungeonTime;

                    SDungeonClearInputData input = new SDungeonClearInputData(true, false, false, false);
                    (CNGUIMngr.GetInstance.MemGUIList["ClearWin"] as CUI_DungeonClear).MemData = input;
                    CNGUIMngr.GetInstance.OpenGUI("ClearWin");

                    MemFucActionList.AddNewFunList(ProgressBattleEnd);
                    break;
                default:
                    base.UpdateEvent(kind_, data_);
                    break;
            }
        }

        /// <summary>
        /// Requests damage info first, then closes the fight as not won.
        /// </summary>
        private bool ProgressDungeonNoClear()
        {
            FrmClient.GetInstance.OnRequestWorldBossDamageinfo(CWorldBossManager.GetInstance.MemNowRoom.charpk);
            DungeonClear(false);
            return true;
        }

        /// <summary>
        /// 험지 종료.
        /// </summary>
        private void DungeonClear(bool battlewin_)
        {
            // Stops the timer, copies it, and opens the clear window with the win flag. It then
            // ends the battle UI, so the battle manager must still exist.
            MemDungeonTimeOn = false;
            CWorldBossManager.GetInstance.MemDungeonTime = MemDungeonTime;

            SDungeonClearInputData input = new SDungeonClearInputData(true, battlewin_, false, false);
            (CNGUIMngr.GetInstance.MemGUIList["ClearWin"] as CUI_DungeonClear).MemData = input;
            CNGUIMngr.GetInstance.OpenGUI("ClearWin");

            MemBattleManager.EndUIBattle();
        }

        public bool IsDiedBoss()
        {
            // A released or absent battle manager counts as a dead boss.
            if (MemBattleManager == null)
                return true;

            return MemBattleManager.MemIsBossDied;
        }

        /// <summary>
        /// 프로토콜 처리
        /// </summary>
        public override bool NetRecivePacket(CNewMassage message_)
        {
            
            // The battle manager sees each packet first. When it handles one, the small loading
            // indicator is closed and this frame's own switch is skipped.
            if (MemBattleManager != null)
            {
                if (MemBattleManager.NetRecivePacket(message_))
                {
                    CNGUIMngr.GetInstance.CloseSmallLoad();
                    return true;
                }
            }

            PACKET _packet = message_.MemPacket;

            switch (_packet)
            {
                // Both object notifications are swallowed here. The small loading indicator is not
                // closed for them.
                case PACKET.X2G_WD_ENTER_OBJECT_NTF: // 임시
                case PACKET.X2G_WD_ALL_OBJECT_NTF: // 임시
                     return true;
                case PACKET.X2G_BT_ZONEREWARD_ACK:
                    {
                        X2G_BT_ZONEREWARD_ACK data = message_.GetData<X2G_BT_ZONEREWARD_ACK>();
                        
                        // Zone ID 1000 is left out of the clear bookkeeping. Only its drop data
                        // below is recorded.
                        if(CMapDataManager.GetInstance.MemZone.ID != 1000)
                        {
                            CMapDataManager.GetInstance.MemClearZone = CMapDataManager.GetInstance.MemZone.ID;

                            CClearItemData.GetInstance.SetMemDungeonClear(true, CMapDataManager.GetInstance.MemZone.ID);

                            bool isNew = false;
                            // The zone is added to the open map list only if it is not already a
                            // key there. Example: with keys {101, 102}, clearing 103 adds it with
                            // 0, while clearing 102 changes nothing.
                            foreach (var clear in CMapDataManager.GetInstance.MemOpenMapList.Keys)
                            {
                                if (clear == CMapDataManager.GetInstance.MemClearZone)
                                    isNew = true;
                            }
                            if (!isNew)
                                CMapDataManager.GetInstance.MemOpenMapList.Add(CMapDataManager.GetInstance.MemZone.ID, 0);
                        }

                        // Every drop entry in the acknowledgement is stored through SetClearData,
                        // whatever the zone.
                        for (int i = 0; i < data.data.Count; ++i)
                        {
                            _successZoneDrop temp = data.data[i];
                            CClearItemData.GetInstance.SetClearData(temp);
                        }

                        CNGUIMngr.GetInstance.CloseSmallLoad();
                        return true;
                    }
                case PACKET.X2G_QT_CHAR_QUEST_PROGRESS_UPDATE_ACK:
                     {
                         X2G_QT_CHAR_QUEST_PROGRESS_UPDATE_ACK data = message_.GetData<X2G_QT_CHAR_QUEST_PROGRESS_UPDATE_ACK>();
                         // Each progress entry updates one quest by its code, order and current
                         // value.
                         for (int i = 0; i < data.progressdata.Count; ++i)
                         {
                             _stQuestProgressUpdate subData = data.progressdata[i];
                             CQuestDataManager.GetInstance.UpdateQuestNumber(subData.questcode_, subData.order_, subData.currentvalue_);  
                         }

                         CNGUIMngr.GetInstance.CloseSmallLoad();
                         return true;
                     }
                case PACKET.X2G_AC_LOGIN_ACK:
                     {
                         X2G_AC_LOGIN_ACK data = message_.GetData<X2G_AC_LOGIN_ACK>();
                         // When CheckLoginEff rejects the result, the packet still counts as
                         // handled. No account key is stored and the small loading indicator stays
                         // open.
                         if (!FrmClient.GetInstance.CheckLoginEff((ushort)data.result))
                             return true;

                         FrmClient.GetInstance.MemAccountPK = data.accountpk;

                         // On a reconnect, items and achievements are reset, the reconnect packets
                         // are sent again and the world-boss reconnect flag is set.
                         if (CReconnectManager.GetInstance.MemisReconnet)
                         {
                             CReconnectManager.GetInstance.ItemAllClear();
                             CReconnectManager.GetInstance.CReconnectPaket();
                             CAchievementManager.GetInstance.Release();
                             CReconnectManager.GetInstance.MemWorldBoss = true;
                        
                         }
                    
                         CNGUIMngr.GetInstance.CloseSmallLoad();
                         return true;
                     }

                // This notification is swallowed in the world-boss frame and never reaches the
                // base frame.
                case PACKET.X2G_WD_CHANGEMYCHAR_NTF:
                     return true;
            }

            // Any packet not handled above goes to the dungeon frame's handler.
            return base.NetRecivePacket(message_);
        }
    }
}
