/*
 * Runs one rank battle between the local player's team and an opponent team read from
 * CRankBattleManager.GetInstance.MemBattleUser, from staged asset loading through sending the
 * result and showing the clear screen. PrevLoading moves through a four-state loader across calls;
 * Initialize then builds both teams into AllObjectManager, places the camera, blanks UI cameras 2
 * and 3, and queues the fade, creation, march, camera and battle-start steps on MemFucActionList.
 * Units walk from start lines at z = -40 and z = 40 to slots in MemTargetList. Once every object
 * has arrived, the saved culling masks are restored and CBattleRankManager starts. The battle end
 * comes back through UpdateEvent, which queues a win or lose step that reports to the server;
 * NetRecivePacket applies the replies, and MemWinFlag decides which packet opens the "ClearWin"
 * UI.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using ServerNet.Protocol.Tcp;

namespace ObleBex
{
    public class CFrameRankBattle : CFrameDungeon
    {
        /// <summary>
        /// Z coordinate of the local team's start line; each unit keeps its lane's x and starts at
        /// z = -40.
        /// </summary>
        private float MemCONSTMyFirstPos = -40.00f;
        /// <summary>
        /// Z coordinate of the opponent's start line, mirrored across z = 0 from the local team's
        /// line.
        /// </summary>
        private float MemCONSTEnemyFirstPos = 40.00f;
        /// <summary>
        /// Built in the constructor with UpdateEvent as its callback, so events such as "BattleEnd"
        /// raised by the manager reach the switch in UpdateEvent. Release sets it to null, which is
        /// why Update and BattleRankManagerClear check it first.
        /// </summary>
        private CBattleRankManager MemBattleRankManager = null;
        private CDungeonAutoMove MemDungeonAutoMove = null;
        /// <summary>
        /// Seconds of battle, added only while MemBattleStart is true and copied to
        /// CRankBattleManager when a win or lose step runs.
        /// </summary>
        private float MemBattleTime = 0.00f;
        private bool MemBattleStart = false;
        /// <summary>
        /// Set by RankBattleWinLose and read by NetRecivePacket: false opens the clear UI on the
        /// match-result packet, true waits for the reward packet.
        /// </summary>
        private bool MemWinFlag = false;
        /// <summary>
        /// Time added up by CameraStart until the camera animation starts.
        /// </summary>
        private float MemAniTerm = 0.00f;
        /// <summary>
        /// Culling masks of UI cameras 2 and 3, saved by RankBattleDirectSetting before it zeroes
        /// them and put back by ProgressBattleStart.
        /// </summary>
        private int MemCameraTwoCulling = 0;
        private int MemCameraThreeCulling = 0;
        /// <summary>
        /// March destinations. ProgressStartMove uses entries 0 to 3 (z = -5) for team value 0 and
        /// entries 4 to 7 (z = 5) for the other team. The x values 4.5, 1.5, -1.5 and -4.5 match
        /// the start-line lanes, so each unit walks straight along z.
        /// </summary>
        private Vector3[] MemTargetList = new Vector3[] {new Vector3(4.50f, 0.00f, -5.00f),
															new Vector3(1.50f, 0.00f, -5.00f),
															new Vector3(-1.50f, 0.00f, -5.00f),
															new Vector3(-4.50f, 0.00f, -5.00f),
															new Vector3(4.50f, 0.00f, 5.00f),
															new Vector3(1.50f, 0.00f, 5.00f),
															new Vector3(-1.50f, 0.00f, 5.00f),
															new Vector3(-4.50f, 0.00f, 5.00f)};
        /// <summary>
        /// ProgressMove adds to this across calls and resets it to 0 once it equals the object
        /// count.
        /// </summary>
        private int MemMoveDestCnt = 0;//타겟존에 도달한 유닛 카운트


        /// <summary>
        /// Creates the helper objects once; everything that depends on player or opponent data
        /// waits until Initialize.
        /// </summary>
        public CFrameRankBattle()
        {
            MemName = "Frame_Battle";
            MemCreateCharName = "-dg";
            MemDungeonAutoMove = new CDungeonAutoMove();
            MemBattleRankManager = new CBattleRankManager(UpdateEvent);
        }

        private void InitData()
        {
            MemDungeonAutoMove.Initialize();
        }

        /// <summary>
        /// Called repeatedly; each call does one stage and returns false until the last stage
        /// succeeds. Order: start fade-in, load the zone bundle, load battle UI textures, create
        /// the battle UI prefab.
        /// </summary>
        public override bool PrevLoading()
        {
            switch (MemGamePrevState)
            {
                case 0:
                    CFadeInOutManager.GetInstance.FadeInStart();
                    MemGamePrevState = 1;
                    break;
                // CreateZoneBundle returns a progress value, and this stage moves on only when it
                // is exactly 1.0, so it repeats on later calls until loading is complete.
                case 1:
                    {
                        float result = CMapLoadManager.GetInstance.CreateZoneBundle();
                        if (result == 1.00f)
                        {
                            MemGamePrevState = 2;
                        }
                        break;
                    }
                case 2:
                    //ui load
                    if (CNGUIMngr.GetInstance.BattleUiLoadTexture())
                    {
                        MemGamePrevState = 3;
                    }
                    break;
                case 3:
                    //ui create
                    if (CNGUIMngr.GetInstance.CreateBattlePrefab())
                    {
                        // Going back to state 0 before returning true lets a later load start
                        // again from the fade-in.
                        MemGamePrevState = 0;
                        return true;
                    }
                    break;

            }
            return false;
        }

        /// <summary>
        /// Order matters here: both teams must be registered before RankBattleDirectSetting and the
        /// queued steps, which walk AllObjectManager's objects. RankBattleDirectSetting must also
        /// run before ProgressBattleStart, because it saves the culling masks that
        /// ProgressBattleStart puts back.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            InitData();

            CBuffManager.GetInstance.MemRandomType = CUI_DungeonEnter.eDungeonType.RANKBATTLE;
            MemBattleRankManager.Initialize();

            // The local team is built before the opponent. Both write team UI slots into
            // MemBattleRankManager, which Initialize has just reset.
            CreateCharacter();
            EnemyCharacterSetting();
            RankBattleDirectSetting();

            //Fade In
            MemFucActionList.AddNewFunList(FadeInStart);
            MemFucActionList.AddNewFunList(FadeUpdate);
            MemFucActionList.AddNewFunList(ProgressCreateChar);
            MemFucActionList.AddNewFunList(ProgressStartMove);
            MemFucActionList.AddNewFunList(CameraStart);

            MemFucActionList.AddNewFunList(ProgressMove);
            MemFucActionList.AddNewFunList(ProgressBattleStart);

            // Registers the clear screen under the "ClearWin" key that NetRecivePacket later looks
            // up and opens.
            CUI_DungeonClear WinClass = new CUI_DungeonClear();
            CNGUIMngr.GetInstance.SetUIClass("ClearWin", WinClass);

            RenderSettings.ambientLight = CMapDataManager.GetInstance.MemZone.FogAmbient;

            CSettingManager.GetInstance.SetFrameChange();
        }

        /// <summary>
        /// Builds the opponent team from CRankBattleManager.GetInstance.MemBattleUser: the main
        /// character at battle order 0 and one mercenary per battlemer_ entry at orders 1 and up.
        /// All of them face -z, toward the local team. Each entry needs a start slot, so more than
        /// three battlemer_ entries would go past the four-entry position list.
        /// </summary>
        private void EnemyCharacterSetting()
        {
            List<CDungeonAutoMoveData> PlayerPositionList = new List<CDungeonAutoMoveData>();
            PlayerPositionList.Add(new CDungeonAutoMoveData(0, new Vector3(4.50f, 0.00f, MemCONSTEnemyFirstPos), -Vector3.forward));
            PlayerPositionList.Add(new CDungeonAutoMoveData(1, new Vector3(1.50f, 0.00f, MemCONSTEnemyFirstPos), -Vector3.forward));
            PlayerPositionList.Add(new CDungeonAutoMoveData(2, new Vector3(-1.50f, 0.00f, MemCONSTEnemyFirstPos), -Vector3.forward));
            PlayerPositionList.Add(new CDungeonAutoMoveData(3, new Vector3(-4.50f, 0.00f, MemCONSTEnemyFirstPos), -Vector3.forward));

            CZoneBattleMyChar CharacterObject = new CZoneBattleMyChar();
            // The opponent's job_ value is the character code looked up here; if no data is found,
            // the object gets no stats or skills but is still registered below.
            CCharacterData PersonData = COtherXMLParser.GetInstance.GetCharacterData(CRankBattleManager.GetInstance.MemBattleUser.job_);
            if (null != PersonData)
            {
                CharacterObject.MemTeam = eBattleTeam.ENEMY;
                CharacterObject.MemBattleOrder = 0;
                CharacterObject.MemObjectData = new CMyCharacter();

                // Opponent IDs are offsets from the local MyID: +30 for the character and +31
                // upward for mercenaries. The local team's mercenaries use +1 to +3, so the two
                // teams' IDs don't overlap.
                CharacterObject.MemObjectData.MemID = CPlayerManager.GetInstance.MyID + 30;
                CharacterObject.MemObjectData.MemObjectCode = (ushort)PersonData.MemCharacterCode;
                CharacterObject.MemObjectData.MemNickName = CRankBattleManager.GetInstance.MemBattleUser.nickname_;
                CharacterObject.MemCurrentPosition = PlayerPositionList[0].MemStartPosition;
                CharacterObject.MemForward = PlayerPositionList[0].MemStartForward;

                CharacterObject.MemObjectData.MemLevel = CRankBattleManager.GetInstance.MemBattleUser.level_;

                for (int i = 0; i < CRankBattleManager.GetInstance.MemBattleUser.equip_.Count; i++)
                {
                    // Only itemcode_ is copied from the opponent's equipment. Every other
                    // _stItemData field passed to COwnItem keeps its default value, so stats come
                    // from the base item data alone.
                    _stItemData Data = new _stItemData();
                    Data.itemcode_ = CRankBattleManager.GetInstance.MemBattleUser.equip_[i].itemcode_;
                    (CharacterObject.MemObjectData as CMyCharacter).equipData.Add(Data);

                    CBaseItem Temp = COtherXMLParser.GetInstance.GetItemData((int)Data.itemcode_);
                    COwnItem Item = new COwnItem(Temp, Data.itemindex_, Data.itemcount_, (uint)Data.enchantslot_, Data.itemslot1, Data.itemslot2, Data.itemslot3, Data.itemslot4, Data.itemslot5, (uint)Data.itemslotvlue1, (uint)Data.itemslotvlue2, (uint)Data.itemslotvlue3, (uint)Data.itemslotvlue4, (uint)Data.itemslotvlue5, Data.durability, Data.grade, Data.pk_, false);
                    CharacterObject.SetItemAbilityData(Item);
                }

                MemBattleRankManager.SetTeamUI(eBattleTeam.ENEMY, CharacterObject.MemBattleOrder, PersonData.MemSmallUINumber, CharacterObject.MemObjectData.MemID, CharacterObject.MemObjectData.MemLevel, eMercenartRank.NONE, 0, (ushort)PersonData.MemGeneralSkill, (ushort)PersonData.MemPuIncreaseAct);

                CharacterObject.SetAbilityData(PersonData, CRankBattleManager.GetInstance.MemBattleUser.level_);
                CharacterObject.MemAttribute = PersonData.MemAttribute;
                CharacterObject.MemAttributeValue = PersonData.MemAttributeValue;
                CharacterObject.MemGeneralAttack = PersonData.MemGeneralSkill;

                // The opponent character's active and passive skills are read from
                // SoldierBaseData, not from MemBattleUser. Null entries are skipped.
                for (ushort i = 0; i < SoldierBaseData.GetInstance.GetActiveSkill().Count; i++)
                {
                    CSkillData SkillData = SoldierBaseData.GetInstance.GetActiveSkill()[i];
                    if (null == SkillData)
                    {
                        continue;
                    }

                    CharacterObject.MemSkillList.Add(new CZoneBattle.CBattleObjentSkillData((ushort)SkillData.MemSkillCode, (ushort)SkillData.MemProbSucesee, SkillData.MemIncreaseactTime));
                }

                for (ushort i = 0; i < SoldierBaseData.GetInstance.GetPassiveSkill().Count; i++)
                {
                    CPassiveSkill SkillData = SoldierBaseData.GetInstance.GetPassiveSkill()[i];
                    if (null == SkillData)
                    {
                        continue;
                    }
                    CharacterObject.MemMyPassiveSkillList.Add(SkillData);
                }

                // Effect-size entry 2 is used for the main character on both teams. Mercenaries
                // use their own MemScaleType instead.
                CEffectSizeData Data1 = COtherXMLParser.GetInstance.GetEffectSizeData(2);
                if (null != Data1)
                {
                    CharacterObject.MemScaleSize = (cResolution.GetInstance.GetComputRadio() * Data1.MemScaleValue);
                }
            }
            AllObjectManager.GetInstance.UpdateObject(CharacterObject);

            // For battlemer_ entry i, battle order is i + 1 and the start slot is
            // PlayerPositionList[i + 1]. For example, the first entry stands at order 1, at (1.5,
            // 0, 40).
            for (byte i = 0; i < CRankBattleManager.GetInstance.MemBattleUser.battlemer_.Count; i++)
            {
                CMercenaryBase MercenaryData = COtherXMLParser.GetInstance.GetMercenaryData(CRankBattleManager.GetInstance.MemBattleUser.battlemer_[i].mercode_);

                CZoneBattleMercenary MercenaryObject = new CZoneBattleMercenary();
                MercenaryObject.MemTeam = eBattleTeam.ENEMY;
                MercenaryObject.MemBattleOrder = (ushort)(i + 1);
                MercenaryObject.MemObjectData = new CSummoner();
                MercenaryObject.MemObjectData.MemID = CPlayerManager.GetInstance.MyID + (uint)(i + 31);
                MercenaryObject.MemObjectData.MemObjectCode = (ushort)MercenaryData.MemId;
                MercenaryObject.MemObjectData.MemNickName = MercenaryData.MemName;
                MercenaryObject.MemCurrentPosition = PlayerPositionList[i + 1].MemStartPosition;
                MercenaryObject.MemForward = PlayerPositionList[i + 1].MemStartForward;

                MercenaryObject.SetAbilityData(MercenaryData, CRankBattleManager.GetInstance.MemBattleUser.battlemer_[i].level_, CRankBattleManager.GetInstance.MemBattleUser.battlemer_[i].enchant_);

                for (int j = 0; j < CRankBattleManager.GetInstance.MemBattleUser.battlemer_[i].equip_.Count; j++)
                {
                    _stEquipData Equip = CRankBattleManager.GetInstance.MemBattleUser.battlemer_[i].equip_[j];

                    CBaseItem Temp = COtherXMLParser.GetInstance.GetItemData((int)Equip.itemcode_);
                    // Mercenary equipment is converted with index, count and enchant-slot
                    // arguments of 0, then filled from the equip entry's enchant, options, values,
                    // durability and grade.
                    COwnItem Item = new COwnItem(Temp, 0, 0, 0, (uint)Equip.enchant_, Equip.itemopcode1_, Equip.itemopcode2_, Equip.itemopcode3_, Equip.itemopcode4_, Equip.itemopcode5_, (uint)Equip.valueprob1_, (uint)Equip.valueprob2_, (uint)Equip.valueprob3_, (uint)Equip.valueprob4_, (uint)Equip.valueprob5_, Equip.durability_, Equip.grade_, 0, false);
                    MercenaryObject.SetItemAbilityData(Item);
                }

                AllObjectManager.GetInstance.UpdateObject(MercenaryObject);

                MemBattleRankManager.SetTeamUI(eBattleTeam.ENEMY, MercenaryObject.MemBattleOrder, (int)MercenaryData.MemTextureNumber, MercenaryObject.MemObjectData.MemID, CRankBattleManager.GetInstance.MemBattleUser.battlemer_[i].level_, (eMercenartRank)MercenaryData.MemRank, CRankBattleManager.GetInstance.MemBattleUser.battlemer_[i].enchant_, (ushort)MercenaryData.MemGeneralAttack, (ushort)MercenaryData.MemIncreaseAct);

                MercenaryObject.MemAttribute = MercenaryData.MemAttribute;
                MercenaryObject.MemAttributeValue = MercenaryData.MemAttributeValue;
                MercenaryObject.MemGeneralAttack = MercenaryData.MemGeneralAttack;

                for (ushort j = 0; j < MercenaryData.MemSkillList.Count; j++)
                {
                    CSkillData SkillData = COtherXMLParser.GetInstance.GetSkillData(MercenaryData.MemSkillList[j]);
                    if (null == SkillData)
                    {
                        continue;
                    }
                    MercenaryObject.MemSkillList.Add(new CZoneBattle.CBattleObjentSkillData((ushort)SkillData.MemSkillCode, (ushort)SkillData.MemProbSucesee, SkillData.MemIncreaseactTime));
                }

                for (ushort j = 0; j < MercenaryData.MemPassiveSkill.Count; j++)
                {
                    CPassiveSkill SkillData = COtherXMLParser.GetInstance.GetPassiveSkill(MercenaryData.MemPassiveSkill[j]);
                    if (null == SkillData)
                    {
                        continue;
                    }
                    MercenaryObject.MemMyPassiveSkillList.Add(SkillData);
                }

                //Size 세팅
                CEffectSizeData Data1 = COtherXMLParser.GetInstance.GetEffectSizeData(MercenaryData.MemScaleType);
                if (null != Data1)
                {
                    MercenaryObject.MemScaleSize = (cResolution.GetInstance.GetComputRadio() * Data1.MemScaleValue);
                }
            }
        }

        /// <summary>
        /// Waits on the fade manager each call. When the fade reports completion, it switches on UI
        /// cameras 3 and 2. Their culling masks are still 0 from RankBattleDirectSetting, so they
        /// draw nothing until ProgressBattleStart.
        /// </summary>
        private bool FadeUpdate()
        {
            if (CFadeInOutManager.GetInstance.Update())
            {
                Camera Temp = CNGUIMngr.GetInstance.GetUICamera(3);
                if (null != Temp)
                {
                    Temp.gameObject.SetActive(true);
                }

                Camera Temp1 = CNGUIMngr.GetInstance.GetUICamera(2);
                if (null != Temp1)
                {
                    Temp1.gameObject.SetActive(true);
                }
                return true;
            }
            return false;
        }

        public override bool Release()
        {
            //------------------ 지우지 마시오 -------------------
            //------------------ 지우지 마시오 -------------------
            //------------------ 지우지 마시오 -------------------
            CLoadCharacterManager.GetInstace.MercenaryAssetClear();
            // The manager is released and then nulled, which makes the null checks in Update and
            // BattleRankManagerClear safe to call after Release.
            CLoadCharacterManager.GetInstace.MemPlayerID.Clear();

            if (null != MemBattleRankManager)
            {
                MemBattleRankManager.Release();
                MemBattleRankManager = null;
            }
            return base.Release();
        }

        public override void Update()
        {
            base.Update();
            AllObjectManager.GetInstance.Update();

            if (MemBattleStart)
            {
                // Counts only between ProgressBattleStart and a win or lose step, so the march and
                // intro are not part of the recorded battle time.
                MemBattleTime += Time.deltaTime;
            }

            // Debug builds only. V sends "BattleEnd" with null data, which Convert.ToBoolean turns
            // into false, so it takes the lose path. A and S report a win or a loss to the server
            // directly, without the queued end steps.
            if (UnityEngine.Debug.isDebugBuild)
            {
                if (Input.GetKeyDown(KeyCode.V))
                {
                    UpdateEvent("BattleEnd", null);
                }

                if (Input.GetKeyDown(KeyCode.A))
                {
                    RankBattleWinLose(true);
                }

                if (Input.GetKeyDown(KeyCode.S))
                {
                    RankBattleWinLose(false);
                }
            }

            if (null != MemBattleRankManager)
            {
                MemBattleRankManager.Update();
            }
        }

        public override void LateUpdate()
        {
            base.LateUpdate();
            AllObjectManager.GetInstance.LateUpdate();
        }

        /// <summary>
        /// Handles the end of battle. "BattleEnd" reads its data as a bool to choose the win or
        /// lose step, while "BattleImmediatelyEnd" always takes the lose step. Both reset buffs
        /// with DefaultBuff(2), drop the world random skill and empty the enemy passive list. Any
        /// other kind goes to the base frame.
        /// </summary>
        public override void UpdateEvent(object kind_, object data_)
        {
            switch (kind_ as string)
            {
                case "BattleEnd":
                    // Convert.ToBoolean accepts a boxed bool, and a null gives false. This is how
                    // the debug V key ends up as a loss.
                    bool Data = System.Convert.ToBoolean(data_);
                    CBuffManager.GetInstance.DefaultBuff(2);
                    if (Data)
                    {
                        MemFucActionList.AddNewFunList(ProgressBattleEndWin);
                    }
                    else
                    {
                        MemFucActionList.AddNewFunList(ProgressBattleEndLose);
                    }

                    if (null != CBuffManager.GetInstance.MemWorldRandomSkill)
                    {
                        CBuffManager.GetInstance.MemWorldRandomSkill = null;
                    }

                    CTeamBuffManager.GetInstance.MemEnemyPassiveList.Clear();
                    break;
                case "BattleImmediatelyEnd":
                    CBuffManager.GetInstance.DefaultBuff(2);
                    MemFucActionList.AddNewFunList(ProgressBattleEndLose);

                    if (null != CBuffManager.GetInstance.MemWorldRandomSkill)
                    {
                        CBuffManager.GetInstance.MemWorldRandomSkill = null;
                    }

                    CTeamBuffManager.GetInstance.MemEnemyPassiveList.Clear();
                    break;
                default:
                    base.UpdateEvent(kind_, data_);
                    break;
            }
        }

        //------------------------------------------------
        private bool ProgressCreateChar()
        {
            // Runs once and always returns true. Objects whose CreateObject returns false are
            // skipped, so they get none of the collider, layer or dummy setup in this step.
            Dictionary<ulong, CZoneObject> ObjectList = AllObjectManager.GetInstance.MemObjectList;
            foreach (CZoneBattle MonsterObject in ObjectList.Values)
            {
                if (!MonsterObject.CreateObject())
                {
                    continue;
                }

                // Both branches add the same trigger capsule: center at y = 2 with height 4 and
                // radius 1, so it covers y = 0 to 4 around the model's base.
                if(MonsterObject is CZoneBattleMonster)
                {
                    CapsuleCollider MyCollider = MonsterObject.MemGameObject.AddComponent<CapsuleCollider>();
                    MyCollider.center = new Vector3(0.00f, 2.00f, 0.00f);
                    MyCollider.radius = 1.00f;
                    MyCollider.height = 4.00f;
                    MyCollider.isTrigger = true;
                }
                else
                {
                    CapsuleCollider MyCollider = MonsterObject.MemGameObject.AddComponent<CapsuleCollider>();
                    MyCollider.center = new Vector3(0.00f, 2.00f, 0.00f);
                    MyCollider.radius = 1.00f;
                    MyCollider.height = 4.00f;
                    MyCollider.isTrigger = true;
                }

                // Enemy-team objects go on the "Monster" layer and all others on "Player", so
                // layer-based checks can tell the teams apart.
                MonsterObject.MemGameObject.layer = MonsterObject.MemTeam == eBattleTeam.ENEMY ? LayerMask.NameToLayer("Monster") : LayerMask.NameToLayer("Player");

                // Each named child transform is searched for only when the field is still empty,
                // so values already set on the object are kept.
                if (null == MonsterObject.MemDummyID)
                {
                    Transform MyTransfrom = CGUIPrefabManager.GetInstance.FindChildALL(MonsterObject.MemGameObject.transform, "Dummy_ID");
                    if (null != MyTransfrom)
                    {
                        MonsterObject.MemDummyID = MyTransfrom;
                    }
                }

                if (null == MonsterObject.MemDummyBody)
                {
                    Transform MyTransfrom = CGUIPrefabManager.GetInstance.FindChildALL(MonsterObject.MemGameObject.transform, "Bip01 Spine");
                    if (null != MyTransfrom)
                    {
                        MonsterObject.MemDummyBody = MyTransfrom;
                    }
                }

                if (null == MonsterObject.MemDummyC)
                {
                    Transform MyTransfrom = CGUIPrefabManager.GetInstance.FindChildALL(MonsterObject.MemGameObject.transform, "Dummy_C");
                    if (null != MyTransfrom)
                    {
                        MonsterObject.MemDummyC = MyTransfrom;
                    }
                }

                if (null == MonsterObject.MemDummyDamage)
                {
                    Transform MyTransfrom = CGUIPrefabManager.GetInstance.FindChildALL(MonsterObject.MemGameObject.transform, "Dummy_DAMAGE");
                    if (null != MyTransfrom)
                    {
                        MonsterObject.MemDummyDamage = MyTransfrom;
                    }
                }

                if (null == MonsterObject.MemDummyAttack)
                {
                    Transform MyTransfrom = CGUIPrefabManager.GetInstance.FindChildALL(MonsterObject.MemGameObject.transform, "Dummy_ATTACK");
                    if (null != MyTransfrom)
                    {
                        MonsterObject.MemDummyAttack = MyTransfrom;
                    }
                }

                // When a "Box_collider" child exists, its collider is stored but left disabled and
                // non-trigger, and its GameObject is switched off.
                if (null == MonsterObject.MemBoxCollider)
                {
                    Transform MyTransfrom = CGUIPrefabManager.GetInstance.FindChildALL(MonsterObject.MemGameObject.transform, "Box_collider");
                    if (null != MyTransfrom)
                    {
                        MonsterObject.MemBoxCollider = MyTransfrom.collider;
                        MonsterObject.MemBoxCollider.enabled = false;
                        MonsterObject.MemBoxCollider.isTrigger = false;
                        MyTransfrom.gameObject.SetActive(false);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Builds the local team: the player's own character at battle order 0 from MyPlayerData
        /// and inventory equipment, then up to three registered soldiers at orders 1 to 3. Each
        /// unit starts on the z = -40 line with a zero forward vector. Each unit's active skills
        /// are also sent to the team skill UI.
        /// </summary>
        public void CreateCharacter()
        {
            List<CDungeonAutoMoveData> PlayerPositionList = new List<CDungeonAutoMoveData>();
            PlayerPositionList.Add(new CDungeonAutoMoveData(0, new Vector3(4.50f, 0.00f, MemCONSTMyFirstPos), Vector3.zero));
            PlayerPositionList.Add(new CDungeonAutoMoveData(1, new Vector3(1.50f, 0.00f, MemCONSTMyFirstPos), Vector3.zero));
            PlayerPositionList.Add(new CDungeonAutoMoveData(2, new Vector3(-1.50f, 0.00f, MemCONSTMyFirstPos), Vector3.zero));
            PlayerPositionList.Add(new CDungeonAutoMoveData(3, new Vector3(-4.50f, 0.00f, MemCONSTMyFirstPos), Vector3.zero));

            CZoneBattleMyChar CharacterObject = new CZoneBattleMyChar();
            CCharacterData PersonData = COtherXMLParser.GetInstance.GetCharacterData((int)CPlayerManager.GetInstance.MyPlayerData.MemObjectCode);
            if (null != PersonData)
            {
                // The character uses the player's own data object rather than a new one, so level
                // and ID come from the logged-in player.
                CharacterObject.MemObjectData = CPlayerManager.GetInstance.MyPlayerData;

                CharacterObject.SetAbilityData(PersonData, CharacterObject.MemObjectData.GetLevel());

                int Count = CGUIInventoryMngr.GetInstance.GetMyEquipItems().Count();
                for (int i = 0; i < Count; i++)
                {
                    CharacterObject.SetItemAbilityData(CGUIInventoryMngr.GetInstance.GetMyEquipItem(i));
                }

                CharacterObject.MemTeam = eBattleTeam.MY;
                CharacterObject.MemBattleOrder = 0;
                CharacterObject.MemCurrentPosition = PlayerPositionList[0].MemStartPosition;
                CharacterObject.MemForward = PlayerPositionList[0].MemStartForward;

                MemBattleRankManager.SetTeamUI(eBattleTeam.MY, CharacterObject.MemBattleOrder, PersonData.MemSmallUINumber, CharacterObject.MemObjectData.MemID, CharacterObject.MemObjectData.MemLevel, eMercenartRank.NONE, 0, (ushort)PersonData.MemGeneralSkill, (ushort)PersonData.MemPuIncreaseAct);

                CharacterObject.MemAttribute = PersonData.MemAttribute;
                CharacterObject.MemAttributeValue = PersonData.MemAttributeValue;
                CharacterObject.MemGeneralAttack = PersonData.MemGeneralSkill;

                // Two chosen skill slots, 0 and 1, are read. Empty slots are skipped, and the slot
                // index is passed on as the UI skill position.
                for (ushort i = 0; i < 2; i++)
                {
                    CSkillData SkillData = CGUIInventoryMngr.GetInstance.GetChoiceSkillData(i);
                    if (null == SkillData)
                    {
                        continue;
                    }

                    CharacterObject.MemSkillList.Add(new CZoneBattle.CBattleObjentSkillData((ushort)SkillData.MemSkillCode, (ushort)SkillData.MemProbSucesee, SkillData.MemIncreaseactTime));
                    MemBattleRankManager.SetTeamSkillUI(eBattleTeam.MY, CharacterObject.MemBattleOrder, i, CharacterObject.MemObjectData.MemID, (ushort)SkillData.MemSkillCode, SkillData.MemIncreaseactTime, SkillData.MemImageNum);
                }

                for (ushort i = 0; i < 2; i++)
                {
                    CPassiveSkill SkillData = CGUIInventoryMngr.GetInstance.GetPs_ChoiceSkillData(i);
                    if (null == SkillData)
                    {
                        continue;
                    }
                    CharacterObject.MemMyPassiveSkillList.Add(SkillData);
                }

                //Size 세팅
                CEffectSizeData Data1 = COtherXMLParser.GetInstance.GetEffectSizeData(2);
                if (null != Data1)
                {
                    CharacterObject.MemScaleSize = (cResolution.GetInstance.GetComputRadio() * Data1.MemScaleValue);
                }
            }

            // Registered soldier slots 1, 2 and 3 are read into array positions 0 to 2, so soldier
            // i uses Mercenary[i - 1] and start slot i.
            CSoldierDataBase[] Mercenary = new CSoldierDataBase[3];
            Mercenary[0] = cRegistSoldier.GetInstance.GetData(1);
            Mercenary[1] = cRegistSoldier.GetInstance.GetData(2);
            Mercenary[2] = cRegistSoldier.GetInstance.GetData(3);

            AllObjectManager.GetInstance.UpdateObject(CharacterObject);


            // Runs for i = 1 to 3, one per remaining start slot. An empty soldier slot skips its
            // position, so that lane has no unit and no team UI entry.
            for (byte i = 1; i < PlayerPositionList.Count; i++)
            {
                CZoneBattleMercenary MercenaryObject = new CZoneBattleMercenary();
                if (null == Mercenary[i - 1])
                {
                    continue;
                }

                MercenaryObject.MemTeam = eBattleTeam.MY;
                MercenaryObject.MemBattleOrder = i;
                MercenaryObject.MemObjectData = new CSummoner();
                // Local mercenary IDs are MyID + 1 to MyID + 3, by battle order.
                MercenaryObject.MemObjectData.MemID = i + CPlayerManager.GetInstance.MyID;
                MercenaryObject.MemObjectData.MemObjectCode = (ushort)Mercenary[i - 1].mercenaryBase_.MemId;
                MercenaryObject.MemObjectData.MemNickName = Mercenary[i - 1].mercenaryBase_.MemName;
                MercenaryObject.MemCurrentPosition = PlayerPositionList[i].MemStartPosition;
                MercenaryObject.MemForward = PlayerPositionList[i].MemStartForward;

                MercenaryObject.SetAbilityData(Mercenary[i - 1].mercenaryBase_, Mercenary[i - 1].level, (byte)Mercenary[i - 1].enchant_);

                //Size 세팅
                CEffectSizeData Data2 = COtherXMLParser.GetInstance.GetEffectSizeData(Mercenary[i - 1].mercenaryBase_.MemScaleType);
                if (null != Data2)
                {
                    MercenaryObject.MemScaleSize = (cResolution.GetInstance.GetComputRadio() * Data2.MemScaleValue);
                }

                //아이템슬롯 찾기
                if (Mercenary[i - 1].slot_ == 1)
                {
                    for (int j = 0; j < CGUIInventoryMngr.GetInstance.GetSoldierOneEquipItem().Count(); j++)
                    {
                        MercenaryObject.SetItemAbilityData(CGUIInventoryMngr.GetInstance.GetSoldierOneEquipItem((byte)j));
                    }
                }

                if (Mercenary[i - 1].slot_ == 2)
                {
                    for (int j = 0; j < CGUIInventoryMngr.GetInstance.GetSoldierOneEquipItem().Count(); j++)
                    {
                        MercenaryObject.SetItemAbilityData(CGUIInventoryMngr.GetInstance.GetSoldierTwoEquipItem((byte)j));
                    }
                }

                if (Mercenary[i - 1].slot_ == 3)
                {
                    for (int j = 0; j < CGUIInventoryMngr.GetInstance.GetSoldierOneEquipItem().Count(); j++)
                    {
                        MercenaryObject.SetItemAbilityData(CGUIInventoryMngr.GetInstance.GetSoldierThreeEquipItem((byte)j));
                    }
                }


                AllObjectManager.GetInstance.UpdateObject(MercenaryObject);

                MemBattleRankManager.SetTeamUI(eBattleTeam.MY, i, (int)Mercenary[i - 1].mercenaryBase_.MemTextureNumber, MercenaryObject.MemObjectData.MemID, Mercenary[i - 1].level, (eMercenartRank)Mercenary[i - 1].mercenaryBase_.MemRank, Mercenary[i - 1].enchant_, Mercenary[i - 1].mercenaryBase_.MemGeneralAttack, Mercenary[i - 1].mercenaryBase_.MemIncreaseAct);

                MercenaryObject.MemAttribute = Mercenary[i - 1].mercenaryBase_.MemAttribute;
                MercenaryObject.MemAttributeValue = Mercenary[i - 1].mercenaryBase_.MemAttributeValue;
                MercenaryObject.MemGeneralAttack = Mercenary[i - 1].mercenaryBase_.MemGeneralAttack;

                for (ushort j = 0; j < Mercenary[i - 1].mercenaryBase_.MemSkillList.Count; j++)
                {
                    CSkillData SkillData = COtherXMLParser.GetInstance.GetSkillData(Mercenary[i - 1].mercenaryBase_.MemSkillList[j]);
                    if (null == SkillData)
                    {
                        continue;
                    }
                    MercenaryObject.MemSkillList.Add(new CZoneBattle.CBattleObjentSkillData((ushort)SkillData.MemSkillCode, (ushort)SkillData.MemProbSucesee, SkillData.MemIncreaseactTime));

                    MemBattleRankManager.SetTeamSkillUI(eBattleTeam.MY, MercenaryObject.MemBattleOrder, j, MercenaryObject.MemObjectData.MemID, Mercenary[i - 1].mercenaryBase_.MemSkillList[j], SkillData.MemIncreaseactTime, SkillData.MemImageNum);
                }

                for (ushort j = 0; j < Mercenary[i - 1].mercenaryBase_.MemPassiveSkill.Count; j++)
                {
                    CPassiveSkill SkillData = COtherXMLParser.GetInstance.GetPassiveSkill(Mercenary[i - 1].mercenaryBase_.MemPassiveSkill[j]);
                    if (null == SkillData)
                    {
                        continue;
                    }
                    MercenaryObject.MemMyPassiveSkillList.Add(SkillData);
                }

                // The object data is also stored as MemPlayerData on the mercenary.
                MercenaryObject.MemPlayerData = MercenaryObject.MemObjectData;
            }
        }

        //--------------------------------------------------------
        public override bool NetRecivePacket(ServerModule.CNewMassage message_)
        {
            // Returns true for each packet type handled here. Any other type goes to the base
            // frame.
            switch (message_.MemPacket)
            {
                case PACKET.X2G_QT_CHAR_QUEST_PROGRESS_UPDATE_ACK:
                    X2G_QT_CHAR_QUEST_PROGRESS_UPDATE_ACK RevivePacket18 = message_.GetData<X2G_QT_CHAR_QUEST_PROGRESS_UPDATE_ACK>();
                    for (int i = 0; i < RevivePacket18.progressdata.Count; i++)
                    {
                        _stQuestProgressUpdate Temp = RevivePacket18.progressdata[i];
                        CQuestDataManager.GetInstance.UpdateQuestNumber(Temp.questcode_, Temp.order_, Temp.currentvalue_, true);
                    }
                    CNGUIMngr.GetInstance.CloseSmallLoad();
                    return true;
                case PACKET.X2G_AC_LOGIN_ACK:
                    X2G_AC_LOGIN_ACK RevivePacketLogin = message_.GetData<X2G_AC_LOGIN_ACK>();
                    // When CheckLoginEff rejects the result code, the packet counts as handled at
                    // once, without saving the account key or closing the small loading UI.
                    if (false == AsyncSocketSampleApp.FrmClient.GetInstance.CheckLoginEff((ushort)RevivePacketLogin.result))
                    {
                        return true;
                    }

                    AsyncSocketSampleApp.FrmClient.GetInstance.MemAccountPK = RevivePacketLogin.accountpk;
                    // On a reconnect, items are cleared and the reconnect packet is sent only
                    // after the new account key has been saved above.
                    if (CReconnectManager.GetInstance.MemisReconnet)
                    {
                        // 계정의 PK 값이 재요청에 성공하면 리커넥트 스테이트

                        CReconnectManager.GetInstance.ItemAllClear();
                        CReconnectManager.GetInstance.CReconnectPaket();
                    }
                    CNGUIMngr.GetInstance.CloseSmallLoad();
                    return true;
                case PACKET.X2G_WD_CHANGEMYCHAR_NTF:
                    return true;
                case PACKET.X2G_VS_CHAR_RANK_MATCH_RESULT_ACK:
                    X2G_VS_CHAR_RANK_MATCH_RESULT_ACK RevivePacket15 = message_.GetData<X2G_VS_CHAR_RANK_MATCH_RESULT_ACK>();
                    // A non-zero result opens a single-button popup with the error text, and
                    // MoveLogout is its callback. Scores are left unchanged.
                    if (RevivePacket15.result_ != 0)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1661), COtherXMLParser.GetInstance.GetErrCodeExplain(RevivePacket15.result_) + COtherGameTextXml.GetInstance.GetGameTextData(1231), COtherGameTextXml.GetInstance.GetGameTextData(1630), null, ePopUpWhere.NONE, null, MoveLogout);
                        CNGUIMngr.GetInstance.CloseSmallLoad();
                        return true;
                    }

                    CRankBattleManager.GetInstance.MemMyScore = RevivePacket15.totalscore_;
                    CRankBattleManager.GetInstance.MemMyRankingInfo.MemScore = RevivePacket15.totalscore_;
                    CRankBattleManager.GetInstance.MemContinueScore = RevivePacket15.continuityscore_;

                    // Win or loss is inferred from the score change. For example, with 1200 before
                    // and a total of 1180, losses and the losing streak each go up by 1 and the
                    // winning streak resets to 0. An unchanged score updates neither side.
                    if (CRankBattleManager.GetInstance.MemBattleBeforeScore > RevivePacket15.totalscore_)
                    {
                        CRankBattleManager.GetInstance.MemMyRankingInfo.MemLoseCount += 1;
                        CRankBattleManager.GetInstance.MemMyRankingInfo.MemLoseingCount += 1;
                        CRankBattleManager.GetInstance.MemMyRankingInfo.MemWinningCount = 0;
                    }
                    else if(CRankBattleManager.GetInstance.MemBattleBeforeScore < RevivePacket15.totalscore_)
                    {
                        CRankBattleManager.GetInstance.MemMyRankingInfo.MemWinCount += 1;
                        CRankBattleManager.GetInstance.MemMyRankingInfo.MemWinningCount += 1;
                        CRankBattleManager.GetInstance.MemMyRankingInfo.MemLoseingCount = 0;
                        CRankBattleManager.GetInstance.MemWinHpBonus = RevivePacket15.hpbonus_;
                    }

                    CRankBattleManager.GetInstance.RevengeListRefresh(RevivePacket15.vecInsertRevenge, RevivePacket15.vecEraseRevenge);

                    // A loss opens the clear screen here. A win waits for
                    // X2G_CH_OBJECT_REWARD_NTF, so the rewards are set before the screen appears.
                    if (!MemWinFlag)
                    {
                        SDungeonClearInputData Data = new SDungeonClearInputData(false, MemWinFlag, false, true);
                        (CNGUIMngr.GetInstance.MemGUIList["ClearWin"] as CUI_DungeonClear).MemData = Data;
                        CNGUIMngr.GetInstance.OpenGUI("ClearWin");
                    }

                    CNGUIMngr.GetInstance.CloseSmallLoad();

                    return true;
                case PACKET.X2G_VS_CHAR_RANK_BATTLE_BAN_NTF:
                    X2G_VS_CHAR_RANK_BATTLE_BAN_NTF RevivePacket16 = message_.GetData<X2G_VS_CHAR_RANK_BATTLE_BAN_NTF>();
                    // A non-zero result leads to the same logout popup as a failed match result.
                    if (RevivePacket16.result != 0)
                    {
                        CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1661), COtherXMLParser.GetInstance.GetErrCodeExplain(RevivePacket16.result) + COtherGameTextXml.GetInstance.GetGameTextData(1231), COtherGameTextXml.GetInstance.GetGameTextData(1630), null, ePopUpWhere.NONE, null, MoveLogout);
                        return true;
                    }

                    // A successful ban notice marks clear type 4 and closes the clear screen.
                    CClearItemData.GetInstance.MemClearType = 4;
                    CNGUIMngr.GetInstance.CloseGUI("ClearWin");
                    return true;
                case PACKET.X2G_CH_OBJECT_REWARD_NTF:
                    X2G_CH_OBJECT_REWARD_NTF RevivePacket17 = message_.GetData<X2G_CH_OBJECT_REWARD_NTF>();
                    for (int i = 0; i < RevivePacket17.vecObjectReward.Count; i++)
                    {
                        // Type 1 sets money to the value sent, and type 2 sets honor. Other reward
                        // types are ignored.
                        if (RevivePacket17.vecObjectReward[i].type == 1)
                        {
                            CPlayerManager.GetInstance.MyPlayerData.SetMoney(RevivePacket17.vecObjectReward[i].value);
                        }
                        else if (RevivePacket17.vecObjectReward[i].type == 2)
                        {
                            // Gained honor is worked out before SetHonor replaces the old value.
                            // For example, 500 held and 530 received gives 30.
                            CRankBattleManager.GetInstance.MemBattleGetHonor = RevivePacket17.vecObjectReward[i].value - CPlayerManager.GetInstance.MyPlayerData.GetHonor();
                            CPlayerManager.GetInstance.MyPlayerData.SetHonor(RevivePacket17.vecObjectReward[i].value);
                        }
                    }

                    if (MemWinFlag)
                    {
                        SDungeonClearInputData Data1 = new SDungeonClearInputData(false, MemWinFlag, false, true);
                        (CNGUIMngr.GetInstance.MemGUIList["ClearWin"] as CUI_DungeonClear).MemData = Data1;
                        CNGUIMngr.GetInstance.OpenGUI("ClearWin");
                    }
                    return true;
                default:
                    return base.NetRecivePacket(message_);
            }
        }

        //랭킹전 승패 함수--
        private void RankBattleWinLose(bool flag_)
        {
            // Game speed goes back to normal before the result is reported.
            Time.timeScale = 1.00f;

            MemWinFlag = flag_;
            CRankBattleManager.GetInstance.MemRankBattleDungeon = true;
            // On a win, the reported value is total HP over total max HP for objects whose team
            // value is 0, times 20, capped at 10, then cast to byte. For example, 300 of 1000 HP
            // gives 6, and 600 of 1000 gives 12, which becomes 10.
            if (flag_)
            {
                float MyTotalHp = 0;
                float EnemyTotalHp = 0;

                foreach (CZoneBattle Temp in AllObjectManager.GetInstance.MemObjectList.Values)
                {
                    if (0 == (int)Temp.MemTeam)
                    {
                        // Each object's current and max HP is cast to int before it is added, so
                        // fractional HP is dropped.
                        MyTotalHp += (int)Temp.GetTotalHP();
                        EnemyTotalHp += (int)Temp.GetTotalMaxHP();
                    }
                }

                float value = MyTotalHp / EnemyTotalHp * 20;
                if (value >= 10.00f)
                {
                    value = 10.00f;
                }

                AsyncSocketSampleApp.FrmClient.GetInstance.SendBattleResult(1, (byte)value);
            }
            else
            {
                // A loss is reported as result 0 with a value of 0.
                AsyncSocketSampleApp.FrmClient.GetInstance.SendBattleResult(0, 0);
            }
        }

        /// <summary>
        /// Adds frame time each call. Once more than 0.5 seconds has passed, it starts "CameraAni"
        /// on the current camera at once and finishes.
        /// </summary>
        private bool CameraStart()
        {
            MemAniTerm += Time.deltaTime;

            if (MemAniTerm > 0.5f)
            {
                CGameCameraManager.GetInstance.MemCurrentCamera.GetComponent<Animation>().PlayQueued("CameraAni", QueueMode.PlayNow);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Sets a fixed high camera pose for the intro and hides UI cameras 2 and 3 by zeroing
        /// their culling masks. Their earlier masks are saved first, so ProgressBattleStart can put
        /// them back.
        /// </summary>
        private void RankBattleDirectSetting()
        {
            CGameCameraManager.GetInstance.MemCurrentCamera.transform.position = new Vector3(57.0345f, 53.5708f, 0.00f);
            CGameCameraManager.GetInstance.MemCurrentCamera.transform.eulerAngles = new Vector3(43.7848f, 270.00f, 0.00f);
            CGameCameraManager.GetInstance.MemCurrentCamera.fieldOfView = 60.00f;

            MemCameraTwoCulling = CNGUIMngr.GetInstance.GetUICamera(2).cullingMask;
            MemCameraThreeCulling = CNGUIMngr.GetInstance.GetUICamera(3).cullingMask;

            CNGUIMngr.GetInstance.GetUICamera(2).cullingMask = 0;
            CNGUIMngr.GetInstance.GetUICamera(3).cullingMask = 0;
        }

        /// <summary>
        /// Starts every unit running toward its MemTargetList slot in one call. For example, a
        /// team-1 unit with battle order 2 uses index 6, which is (-1.5, 0, 5).
        /// </summary>
        private bool ProgressStartMove()
        {
            foreach (CZoneBattle MonsterObject in AllObjectManager.GetInstance.MemObjectList.Values)
            {
                int MyIndex = (int)MonsterObject.MemTeam == 0 ? MonsterObject.MemBattleOrder : MonsterObject.MemBattleOrder + 4;
                MonsterObject.PlayAnimation("Run");
                MonsterObject.StartMove(MemTargetList[MyIndex]);
            }
            return true;
        }

        /// <summary>
        /// Returns true only when the arrival count equals the number of objects in
        /// AllObjectManager. The count is reset then so the next march starts from zero.
        /// </summary>
        private bool ProgressMove()
        {
            foreach (CZoneBattle MonsterObject in AllObjectManager.GetInstance.MemObjectList.Values)
            {
                //캐릭터가 회전 등의 동작을 수행하는 도중이면 무브체크 된 캐릭터만 업데이트
                if (!MonsterObject.UpdateDungeonMove())
                {
                    continue;
                }

                //도착하였으면 Count++
                ++MemMoveDestCnt;
            }

            //하나의 Floor의 이동이 끝난 상태.
            if (AllObjectManager.GetInstance.MemObjectList.Count == MemMoveDestCnt)
            {
                MemMoveDestCnt = 0;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Puts back the UI camera masks saved by RankBattleDirectSetting, starts the battle timer
        /// and starts the rank battle manager, all in one call.
        /// </summary>
        private bool ProgressBattleStart()
        {
            MemBattleStart = true;
            CNGUIMngr.GetInstance.GetUICamera(2).cullingMask = MemCameraTwoCulling;
            CNGUIMngr.GetInstance.GetUICamera(3).cullingMask = MemCameraThreeCulling;

            MemBattleRankManager.Start();
            
            return true;
        }

        /// <summary>
        /// Stops the timer, copies the elapsed time to CRankBattleManager, reports a win and clears
        /// the battle manager.
        /// </summary>
        private bool ProgressBattleEndWin()
        {
            MemBattleStart = false;

            CRankBattleManager.GetInstance.MemBattleTime = MemBattleTime;

            RankBattleWinLose(true);

            MemBattleRankManager.Clear();
            return true;
        }

        /// <summary>
        /// Same as the win step, but it reports a loss.
        /// </summary>
        private bool ProgressBattleEndLose()
        {
            MemBattleStart = false;

            CRankBattleManager.GetInstance.MemBattleTime = MemBattleTime;

            RankBattleWinLose(false);

            MemBattleRankManager.Clear();
            return true;
        }

        /// <summary>
        /// Lets other code clear the battle manager. It does nothing after Release has set the
        /// manager to null.
        /// </summary>
        public void BattleRankManagerClear()
        {
            if(null == MemBattleRankManager)
            {
                return;
            }

            MemBattleRankManager.Clear();
        }
    }
}
