/*
 * Runs a world-boss battle on top of CBattleManager. Start resets the battle and queues setup
 * steps on MemFucActionList, and Update runs that list every frame through ActionMain. Once the
 * state is START, Update also fills each unit's action gauge and fires its turn. An optional
 * bomb-effect sequence can be queued ahead of the start animation and the passive-buff steps.
 * EvtRecvMessage handles damage, death, exit and bomb-item messages and reports boss damage and
 * boss death to the server through FrmClient. UpdateWorldBossHP applies boss HP and the damage
 * ranking sent back by the server, and the state moves from READY to START to ENDING to END.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ServerModule;
using System.Linq;
using AsyncSocketSampleApp;

namespace ObleBex
{
    public class CBattleWorldBoss : CBattleManager
    {
        /// <summary>
        /// Set to true by UpdateWorldBossHP the first time the server reports boss HP at or below
        /// zero, and from then on later HP reports are ignored; the constructor and Start reset it.
        /// </summary>
        public bool MemIsBossDied;

        /// <summary>
        /// Prefab loaded by BombEffectLoad and instantiated once per entry of MemBombPos by
        /// BombEffectDirect.
        /// </summary>
        private GameObject MemBombEffect;
        /// <summary>
        /// Seconds elapsed in the bomb sequence, built up from Time.deltaTime on each
        /// BombEffectDirect call; Start resets it to zero.
        /// </summary>
        private float MemNowTime;
        /// <summary>
        /// Number of bomb instances spawned so far, from 0 to 4, used as the shared index into the
        /// position, rotation, gap and instance arrays.
        /// </summary>
        private int MemNumber;
        /// <summary>
        /// The bomb sequence finishes only once MemNowTime reaches this many seconds and all four
        /// instances exist.
        /// </summary>
        private float MemEffectLength = 3.6f;
        /// <summary>
        /// Spawn positions, read by the same index as MemBombRote.
        /// </summary>
        private Vector3[] MemBombPos = new Vector3[4] { new Vector3(1, 0, 5), new Vector3(-5, 0, -2), new Vector3(-0.5f, 0, -6), new Vector3(4.5f, 0, 0) };
        private Vector3[] MemBombRote = new Vector3[4] { new Vector3(0f, 0f, 0f), new Vector3(0, 270, 0), new Vector3(-0, 180, 0f), new Vector3(0f, 90f, -0f) };
        /// <summary>
        /// Spawn thresholds: instance n appears on the first call where MemNowTime is strictly
        /// greater than entry n. The fifth entry keeps MemEffectGapTime[MemNumber] in range when
        /// MemNumber is 4, because that lookup runs before the MemNumber &lt; 4 test.
        /// </summary>
        private float[] MemEffectGapTime = new float[5] { 0, 0.2f, 0.4f, 0.6f, 2f };
        /// <summary>
        /// Holds the spawned bomb instances; BombEffectDirect sets it to null after destroying
        /// them, so Start allocates a new array before each run.
        /// </summary>
        private GameObject[] MemEffectObj = new GameObject[4];

        /// <summary>
        /// Subscribes to the static CBombEffectKey event so bomb-key messages reach this battle;
        /// Release removes the same handler.
        /// </summary>
        public CBattleWorldBoss( CFrameBase.FucUpdateEvent fucEvent_ )
            : base(fucEvent_)
        {
            MemIsBossDied = false;
            CBombEffectKey.MemUIEvtRecvMessage += EvtRecvMessage;
        }

        /// <summary>
        /// Resets the battle for a new fight and builds the step queue. Turns stay paused until
        /// ProgressStart calls RemainTurnAll.
        /// </summary>
        public void Start()
        {
            PauseTurnAll();
            MemState = eBattleState.READY;
            MemIsFinalWave = true;
            MemBattleTurnManager.Clear();
            MemFucActionList.Clear();
            MemWinLose.Close();
            MemPicking.Clear();
            MemUIStartEffect.BattleStartInitialize(CUIBattleStartEffect.EffectState.BattleStart);

            // Queued first so that MemTeamList and the cached team lists exist before the
            // passive-buff steps and ProgressStart use them.
            MemFucActionList.AddNewFunList(WBProgressSetting);
            MemFucActionList.test();

            // With the bomb buff, only the load and play steps are queued here; BombEffectDirect
            // adds the normal start sequence when the effect ends.
            if (CBuffManager.GetInstance.ExpBombBuff == true)
            {
                MemNowTime = 0;
                MemNumber = 0;
                MemEffectObj = new GameObject[4];
                MemFucActionList.AddNewFunList(BombEffectLoad);
                MemFucActionList.AddNewFunList(BombEffectDirect);
            }
            else
            {
                MemFucActionList.AddNewFunList(MemUIStartEffect.PlayAnimation);
                MemFucActionList.AddNewFunList(MemUIStartEffect.IsPlayAnimation);
                MemFucActionList.AddNewFunList(ProgressPassiveBuff);
                MemFucActionList.AddNewFunList(ProgressPassiveBuffUpdate);
                MemFucActionList.AddNewFunList(ProgressPassiveBuffCheck);
                MemFucActionList.AddNewFunList(ProgressPassiveDeBuffUpdate);
                MemFucActionList.AddNewFunList(ProgressPassiveBuffCheck);
                MemFucActionList.AddNewFunList(ProgressStart);
            }



            // Uses the same name that WBProgressSetting gives as layer to every monster transform.
            MemPicking.StartPicking("Monster");


            MemSpecialAttackerCount = 0;

            MemIsBossDied = false;
        }

        /// <summary>
        /// Creates the win/lose and battle UI objects only when missing, then hands them by ref to
        /// CNGUIMngr, which may replace the references before Init runs on them.
        /// </summary>
        public override void Initialize()
        {
            if (MemWinLose == null)
                MemWinLose = new CUI_ShowWinLose();
            
			if (MemBattleUI == null)
				MemBattleUI = new CUIBattle();

            CNGUIMngr.GetInstance.InitBattleUI(ref MemBattleUI, ref MemWinLose);
            MemBattleUI.Init();
            MemWinLose.Init();
            MemBattleUI.InitailizeWorldBoss();
        }


        /// <summary>
        /// Per-frame driver. The action queue, the UI and skill cooldowns keep running in READY and
        /// ENDING so queued steps can finish, but gauges and turns only advance in other states,
        /// and nothing runs once the state is END.
        /// </summary>
        public void Update()
        {
            if (MemState == eBattleState.END)
                return;

            if (MemFucActionList != null)
                MemFucActionList.ActionMain();


            if (MemBattleUI != null)
                MemBattleUI.Update();

            UpdateSkillCoolTime();

            if (MemState == eBattleState.READY)
                return;

            if (MemState == eBattleState.ENDING)
                return;

            MemBattleTurnManager.UpdateWorldBoss();
            CheckPickingTarget();
            CBattleBuffManager.GetInstance.Update();

            // While turns are paused, for example from Start until ProgressStart, or after the
            // player's team is wiped, no gauge advances.
            if (IsPauseTurnAll())
                return;

            #region Object - Turn
            // Dead units, units without data, units already waiting on a turn, and frozen or
            // stunned units gain no action time.
            foreach(CZoneBattle obj in AllObjectManager.GetInstance.MemObjectList.Values)
            {
                if (obj == null)
                    continue;

                if (obj.MemObjectData == null)
                    continue;
                if (obj.GetTotalHP() <= 0)
                    continue;

                if (obj.MemIsPauseActionTime)
                    continue;

                if (obj.GetBuffState( eBATTLE_BUFF.FREEZING ))
                    continue;

                if (obj.GetBuffState( eBATTLE_BUFF.STUN ))
                    continue;

                obj.MemActCurrentTime += Time.deltaTime;

                // Fill ratio for the turn bar, e.g. TotalDate 4 and 3 seconds accumulated give
                // min(4, 0.75) = 0.75. It is computed before the reset below, so on the frame the
                // gauge fills it is 1 or a bit more.
                float lRate = Mathf.Min(obj.MemAction.TotalDate, obj.MemActCurrentTime / obj.MemAction.TotalDate);

                // A full gauge resets to zero and sets MemIsPauseActionTime, so this loop skips
                // the unit until that flag is cleared elsewhere.
                if (obj.MemAction.TotalDate <= obj.MemActCurrentTime)
                {
                    obj.MemActCurrentTime = 0;
                    obj.MemIsPauseActionTime = true;
                    obj.MemIsFullActionTime = true;

                    switch (obj.MemTeam)
                    {
                        case eBattleTeam.MY:
                            // Units whose group is not 0 always pick their skill automatically;
                            // group 0 units do so only in auto mode, otherwise the skill list and
                            // character UI are raised for a manual choice.
                            if (CPlayerManager.GetInstance.MemIsAuto == true || 0 < obj.MemGroupNumber )
                            {
                                AutoSkill(obj.MemTeam, obj.MemGroupNumber, (int)(obj.MemBattleOrder));

                                if (obj.MemGroupNumber == 0)
                                {
                                    MemBattleUI.AutoTurnResultOnChar(obj.MemBattleOrder);
                                }
                            }
                            else
                            {
                                MemBattleUI.TurnResultOnSkillList(obj.MemTeam, obj.MemBattleOrder);
                                MemBattleUI.TurnResultOnChar(obj.MemTeam, obj.MemBattleOrder);
                            }
                            break;
                        case eBattleTeam.ENEMY:
                            AutoSkill(obj.MemTeam, obj.MemGroupNumber, (int)(obj.MemBattleOrder));
                            break;
                    }

                    obj.TurnOnUIBattleOrder();

                    // Turn-ending animation and turn-bar position are only shown for group 0, the
                    // units that have UI slots.
                    if (obj.MemGroupNumber == 0)
                    {
                        MemBattleUI.StartAniTurnEnding(obj.MemTeam, obj.MemBattleOrder);
                    }
                }

                if (obj.MemGroupNumber == 0 && obj.MemTeam == eBattleTeam.MY)
                {
                    MemBattleUI.SetUITurnPositonX(obj.MemTeam, obj.MemBattleOrder, lRate);
                }
            }
            #endregion
        }

        /// <summary>
        /// Full teardown after a battle: queues, UI and buffs are cleared, battle objects are
        /// removed, then each object left in the list is cleared.
        /// </summary>
        public void Clear()
        {
            MemBattleTurnManager.Clear();
            MemFucActionList.Clear();
            MemWinLose.Close();
            MemPicking.Clear();
            MemBattleUI.BattleEnd();
            CBattleBuffManager.GetInstance.Clear();
            AllObjectManager.GetInstance.AllRemoveBattleObject();

            foreach (CZoneBattle zone in AllObjectManager.GetInstance.MemObjectList.Values)
            {
                zone.Clear();
            }
        }

        /// <summary>
        /// Lighter teardown for a reconnect: setting END first makes Update return at once, and
        /// battle objects are kept instead of removed.
        /// </summary>
        public void ReconnectClear()
        {
            MemState = eBattleState.END;
            MemBattleTurnManager.Clear();
            MemFucActionList.Clear();
            MemWinLose.Close();
            MemPicking.Clear();
            MemBattleUI.BattleEnd();
            CBattleBuffManager.GetInstance.Clear();
        }

        /// <summary>
        /// Unsubscribes before the base release so the static event no longer holds this instance.
        /// </summary>
        public override void Release()
        {
            CBombEffectKey.MemUIEvtRecvMessage -= EvtRecvMessage;
            base.Release();
        }

        /// <summary>
        /// First queued step, which completes in one call. For each living object with data, a
        /// monster gets the "Monster" layer on all child transforms and supplies HP, name, level
        /// and icon for the boss panel; if several monsters are alive, the last one wins. Other
        /// objects with MemID below 10 get an HP bar and battle-order UI. Each object then caches
        /// its named dummy transforms, has its box collider disabled, and is filed into MemTeamList
        /// by team and group.
        /// </summary>
        bool WBProgressSetting()
        {
            float monsterteamHP = 0;
            float monsterteamMaxHp = 0;
            string monsterNickName = string.Empty;
            int monsterLevel = 0;
            int monsterIcon = 0;

            foreach (CZoneBattle Obj in AllObjectManager.GetInstance.MemObjectList.Values)
            {
                if (Obj.GetTotalHP() <= 0)
                    continue;

                if (Obj.MemObjectData == null)
                    continue;

                if (Obj is CZoneBattleMonster)
                {
                    foreach (Transform trans in Obj.MemGameObject.GetComponentsInChildren<Transform>())
                        trans.gameObject.layer = LayerMask.NameToLayer("Monster");


                    monsterteamHP = Obj.GetTotalHP();
                    monsterteamMaxHp = Obj.GetTotalMaxHP();
                    monsterNickName = Obj.MemObjectData.MemNickName;
                    monsterLevel = Obj.MemObjectData.MemLevel;
                    CMonsterData md = COtherXMLParser.GetInstance.GetMonsterData(Obj.MemObjectData.MemObjectCode);
                    if (md != null)
                        monsterIcon = md.MemIconNum;
                }
                else if (Obj.MemObjectData.MemID < 10)
                {
                    Obj.AddBattleHpBarObj();
                    Obj.AddUIBattleOrder();
                }

                // Each lookup runs only while the cached transform is still null, so objects that
                // already hold it keep the earlier value.
                if (Obj.MemDummyID == null)
                {
                    Transform dummyID = CGUIPrefabManager.GetInstance.FindChildALL(Obj.MemGameObject.transform, "Dummy_ID");

                    if (dummyID != null)
                        Obj.MemDummyID = dummyID;
                }

                if (Obj.MemDummyBody == null)
                {
                    Transform dummyBody = CGUIPrefabManager.GetInstance.FindChildALL(Obj.MemGameObject.transform, "Bip01 Spine");

                    if (dummyBody != null)
                        Obj.MemDummyBody = dummyBody;
                }

                if (Obj.MemDummyDamage == null)
                {
                    Transform dummyDamage = CGUIPrefabManager.GetInstance.FindChildALL(Obj.MemGameObject.transform, "Dummy_DAMAGE");

                    if (dummyDamage != null)
                        Obj.MemDummyDamage = dummyDamage;
                }

                if (Obj.MemDummyAttack == null)
                {
                    Transform dummyAttack = CGUIPrefabManager.GetInstance.FindChildALL(Obj.MemGameObject.transform, "Dummy_ATTACK");

                    if (dummyAttack != null)
                        Obj.MemDummyAttack = dummyAttack;
                }

                if (Obj.MemBoxCollider == null)
                {
                    Transform boxCollider = CGUIPrefabManager.GetInstance.FindChildALL(Obj.MemGameObject.transform, "Box_collider");

                    if (boxCollider != null)
                    {
                        Obj.MemBoxCollider = boxCollider.collider;
                        Obj.MemBoxCollider.enabled = false;
                    }
                }

                // Team and group buckets are created on first use, so MemTeamList[team][group]
                // exists for every group seen here.
                if (!MemTeamList.ContainsKey(Obj.MemTeam))
                {
                    MemTeamList.Add(Obj.MemTeam, new Dictionary<int, ArrayList>());
                }

                if (!MemTeamList[Obj.MemTeam].ContainsKey(Obj.MemGroupNumber))
                {
                    MemTeamList[Obj.MemTeam].Add(Obj.MemGroupNumber, new ArrayList());
                }

                MemTeamList[Obj.MemTeam][Obj.MemGroupNumber].Add(Obj);

                Obj.AddTargetArrow();
                Obj.CreateReadyGround();
                Obj.CreateAttackGround();
            }

            // Group 0 of each side is cached for the passive-buff and bomb-item code.
            MemMyTeamList = GetTeamList(eBattleTeam.MY, 0);
            MemEnemyTeamList = GetTeamList(eBattleTeam.ENEMY, 0);

            // With the bomb buff the state stays READY, which BombEffectDirect checks before
            // queuing the start sequence.
            if (CBuffManager.GetInstance.ExpBombBuff == false)
            {
                MemState = eBattleState.START;
                MemBattleUI.BattleStart(true);
            }

            MemBattleUI.WorldBossBattleOpen(monsterteamHP, monsterteamMaxHp, monsterNickName, monsterLevel, monsterIcon);

            return true;
        }


        /// <summary>
        /// ATTACK_SPECIAL has no case in this class's switch, so the call passes through to the
        /// base handler with the special-skill target.
        /// </summary>
        protected override void PlaySpecialSkill()
        {
            MemBattleUI.StartSpecialSkill();
            EvtRecvMessage(eEVT_BATTLE.ATTACK_SPECIAL, MemBattleTurnManager.MemSpecialSkillTarget, null, null);
        }

        /// <summary>
        /// Resumes the turns paused for the special skill and resets the special-attack counter and
        /// the turn manager's special-skill state.
        /// </summary>
        protected override void EndSpecialSkill()
        {
            RemainTurnAll();
            MemBattleUI.EndWorldBossSpecialSkill();
            MemSpecialAttackerCount = 0;
            MemBattleTurnManager.ClearSpecialSkill();
        }

        /// <summary>
        /// Runs the base passive buffs, then applies friend passive skills. An ally-targeted skill
        /// stored under key k goes to every living MY unit in group k + 1, e.g. key 0 goes to group
        /// 1, and the indexer needs that group to exist in MemTeamList. Enemy-targeted skills go to
        /// the cached group 0 enemies. When there are no friend skills it returns true right after
        /// the base step.
        /// </summary>
        protected override bool PassiveBuff()
        {
            if (base.PassiveBuff() == false)
                return false;

            if (CTeamBuffManager.GetInstance.MemFriendPassiveSkill.Count <= 0)
            {
                return true;
            }

            foreach (KeyValuePair<int, List<CPassiveSkill>> pair in CTeamBuffManager.GetInstance.MemFriendPassiveSkill)
            {
                for (int j = 0; j < pair.Value.Count; ++j)
                {
                    CPassiveSkill buffdata = pair.Value[j];
                    if (buffdata == null)
                        continue;

                    eBattleTeam team = (buffdata.MemTargetTeam == BUFF.E_TARGET.ALLY) ? eBattleTeam.MY : eBattleTeam.ENEMY;

                    if (team == eBattleTeam.MY)
                    {
                        for (int i = 0; i < MemTeamList[eBattleTeam.MY][pair.Key + 1].Count; ++i)
                        {
                            CZoneBattle obj = MemTeamList[eBattleTeam.MY][pair.Key + 1][i] as CZoneBattle;
                            if (obj == null)
                                continue;

                            if (obj.GetTotalHP() <= 0)
                                continue;

                            if (obj.MemObjectData == null)
                                continue;

                            obj.AddPassiveSkill(MemTeamBuffID, buffdata);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < MemEnemyTeamList.Count; ++i)
                        {
                            CZoneBattle obj = MemEnemyTeamList[i] as CZoneBattle;
                            if (obj == null)
                                continue;

                            if (obj.GetTotalHP() <= 0)
                                continue;

                            if (obj.MemObjectData == null)
                                continue;

                            obj.AddPassiveSkill(MemTeamBuffID, buffdata);
                        }
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// Resumes turns and starts action turns for every MY group, passing true only for group 0,
        /// and for every enemy group with false, then switches to START.
        /// </summary>
        protected override bool ProgressStart()
        {
            RemainTurnAll();

            foreach (KeyValuePair<int, ArrayList> pair in MemTeamList[eBattleTeam.MY])
            {
                StartActionTurn(pair.Value, (pair.Key == 0) ? true : false);
            }

            foreach (ArrayList teams in MemTeamList[eBattleTeam.ENEMY].Values)
            {
                StartActionTurn(teams, false);
            }

            MemState = eBattleState.START;

            MemBattleUI.BattleStart(true);

            return true;
        }

        /// <summary>
        /// Reads the HP of object 30, the same id UpdateWorldBossHP treats as the boss, or 0 if it
        /// is missing, sends it with the "BattleEnd" event, then sets END so Update stops.
        /// </summary>
        bool ProgressEnd()
        {
            float monsterteamHP = 0;

            CZoneBattle mymon = AllObjectManager.GetInstance.Find(30) as CZoneBattle;
            if (mymon != null)
            {
                monsterteamHP = mymon.GetTotalHP();
            }

            MemFucUpdateEvent("BattleEnd", monsterteamHP);
            MemState = eBattleState.END;

            return true;
        }

        /// <summary>
        /// Same as ProgressEnd but raises "BattleImmediatelyEnd"; queued by EndImmediatelyBattle.
        /// </summary>
        bool ProgressImmediatelyEnd()
        {
            float monsterteamHP = 0;

            CZoneBattle mymon = AllObjectManager.GetInstance.Find(30) as CZoneBattle;
            if (mymon != null)
            {
                monsterteamHP = mymon.GetTotalHP();
            }

            MemFucUpdateEvent("BattleImmediatelyEnd", monsterteamHP);
            MemState = eBattleState.END;

            return true;
        }

        /// <summary>
        /// Reports success only when the prefab was found at the given resource path.
        /// </summary>
        bool BombEffectLoad()
        {
            MemBombEffect = Resources.Load("Effect/00.Prefabs_all/05. UI_New/hfx-ui-bombefx01") as GameObject;
            if (MemBombEffect != null)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Each call adds the frame time and spawns at most one instance, once elapsed time passes
        /// that instance's gap. With gaps 0, 0.2, 0.4 and 0.6, the instances appear just after 0,
        /// 0.2, 0.4 and 0.6 seconds. It returns false until elapsed time reaches 3.6 with all four
        /// spawned, then destroys them and returns true.
        /// </summary>
        bool BombEffectDirect()
        {
            if (MemNowTime >= MemEffectLength && MemNumber == 4)
            {
                for (int i = 0; i < 4; i++)
                {
                    UnityEngine.Object.Destroy(MemEffectObj[i]);
                    MemEffectObj[i] = null;
                }

                MemEffectObj = null;

                // If the bomb item already wiped the enemies while READY, the state is ENDING and
                // the start sequence is not queued.
                if (MemState == eBattleState.READY)
                {
                    MemFucActionList.AddNewFunList(MemUIStartEffect.PlayAnimation);
                    MemFucActionList.AddNewFunList(MemUIStartEffect.IsPlayAnimation);
                    MemFucActionList.AddNewFunList(ProgressPassiveBuff);
                    MemFucActionList.AddNewFunList(ProgressPassiveBuffUpdate);
                    MemFucActionList.AddNewFunList(ProgressPassiveBuffCheck);
                    MemFucActionList.AddNewFunList(ProgressPassiveDeBuffUpdate);
                    MemFucActionList.AddNewFunList(ProgressPassiveBuffCheck);
                    MemFucActionList.AddNewFunList(ProgressStart);
                }
                
                return true;
            }

            if (MemNowTime > MemEffectGapTime[MemNumber] && MemNumber < 4)
            {
                MemEffectObj[MemNumber] = UnityEngine.Object.Instantiate(MemBombEffect) as GameObject;
                MemEffectObj[MemNumber].transform.position = MemBombPos[MemNumber];
                MemEffectObj[MemNumber].transform.eulerAngles = MemBombRote[MemNumber];
                MemNumber++;
            }

            MemNowTime += Time.deltaTime;
            return false;
        }

        /// <summary>
        /// Cases that finish their work return; the break exits (missing data) and any message
        /// without a case fall through to the base handler below the switch.
        /// </summary>
        public override void EvtRecvMessage(eEVT_BATTLE message_, object value0_, object value1_, object value2_)
        {
            switch (message_)
            {
                case eEVT_BATTLE.TARGET_DAMAGE:
                    CZoneBattle attack = null;
                    CZoneBattle target = null;
                    float damage = 0;
                    float specialPoint = 0;

                    // Two payload shapes are accepted: a bare target with the damage in value1_
                    // and no attacker, or a CEvtBattleTargetDamageData.
                    if (value0_ is CZoneBattle)
                    {
                        target = value0_ as CZoneBattle;
                        damage = Convert.ToSingle(value1_);
                        specialPoint = 0;
                    }
                    else
                    {
                        CEvtBattleTargetDamageData lData = value0_ as CEvtBattleTargetDamageData;
                        attack = lData.MemAttackObj;
                        target = lData.MemTargetObj;
                        damage = lData.MemDamage;
                        specialPoint = lData.MemSpecialPoint;
                    }

                    if (target == null)
                        break;

                    // If the hit leaves the target unable to use skills and it is the attacker of
                    // the currently selected skill, that selection is cancelled in the turn
                    // manager and the UI.
                    if (target.CheckNotUseSkill() != string.Empty)
                    {
                        if (MemBattleTurnManager.IsSelectedSkillInfo())
                        {
                            ulong? id = MemBattleTurnManager.MemSelectSkillInfo.MemAttackID;
                            if (id == target.MemObjectData.MemID && id.HasValue == true)
                            {
                                MemBattleTurnManager.CancelSelectSkillInfo();
                                MemBattleUI.CancleSelectedSkill();
                            }
                        }
                    }

                    // Enemy hits update the boss HP bar and, while the boss is still alive, report
                    // the damage, truncated to int, for the current room; the killing blow is
                    // reported by TARGET_DIE instead.
                    if (target.MemTeam == eBattleTeam.ENEMY)
                    {
                        MemBattleUI.SetUIDamageWorldBossHP( target.GetTotalHP(), target.GetTotalMaxHP() );

                        if ( 0 < target.GetTotalHP() )
                            FrmClient.GetInstance.OnWorldBossRoom( CWorldBossManager.GetInstance.MemNowRoom.charpk, (int)damage );
                    }
                    else
                    {
                        MemBattleUI.DamageTarget(target.MemTeam, target.MemBattleOrder);
                    }

                    CBattleWorkCamMngr.GetInstance.HitCamera(target.MemGameObject);
                    return;

                // Requires both attacker and target in the payload; if either is missing the
                // message falls through to the base handler.
                case eEVT_BATTLE.TARGET_DIE:
                    CEvtBattleTargetDieData data = value0_ as CEvtBattleTargetDieData;
                    if (data == null)
                        break;

                    CZoneBattle lAttack = data.MemAttackObj;
                    if (lAttack == null)
                        break;

                    CZoneBattle Target = data.MemTargetObj;
                    if (Target == null)
                        break;

                    Target.Died();

                    float damagevar = data.MemDamage;

                    MemBattleTurnManager.RemoveTurn(Target.MemObjectData.MemID);

                    // Only MY units with MemID below 10 have a death slot in the UI. An enemy
                    // death sends the room-finish request and refreshes the boss bar.
                    if (Target.MemTeam == eBattleTeam.MY)
                    {
                        if (Target.MemObjectData.MemID < 10)
                        {
                            MemBattleUI.DieTarget(Target.MemTeam, Target.MemBattleOrder);
                        }
                    }
                    else
                    {
                        FrmClient.GetInstance.SEND_MS2_FINISH_BOSS_ROOM_REQ( CWorldBossManager.GetInstance.MemNowRoom.charpk );

                        MemBattleUI.SetUIDamageWorldBossHP(Target.GetTotalHP(), Target.GetTotalMaxHP());
                    }

                    if (MemBattleTurnManager.MemSelectSkillInfo.MemAttackID.HasValue && MemBattleTurnManager.MemSelectSkillInfo.MemAttackID.Value == Target.MemObjectData.MemID)
                    {
                        MemBattleTurnManager.CancelSelectSkillInfo();
                        MemBattleUI.CancleSelectedSkill();
                    }

                    // If the dead unit was the target of a prepared special skill, a notice is
                    // posted, turns resume and the special skill is cancelled.
                    if (MemBattleTurnManager.GetSpecialSkillState() == eBATTLE_SPECIAL_STATE.SPECIAL_READY && Target.Equals(MemBattleTurnManager.MemSpecialSkillTarget))
                    {
                        CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(976));
                        RemainTurnAll();
                        MemBattleUI.CancleWorldBossSpecialSkill();
                        MemSpecialAttackerCount = 0;
                        MemBattleTurnManager.CancelSpecialSkill();
                    }

                    // The group is MemID / 10, so MemID 3 checks group 0 and MemID 30 checks group
                    // 3. This only runs while the state is START.
                    if (CheckDiedTeam(Target.MemTeam, Target.MemObjectData.MemID / 10) == true &&
                        MemState == eBattleState.START)
                    {
                        // Wiping the player's own group pauses turns, kills any MY units still
                        // alive, queues the ending steps, switches to ENDING, and sends the death
                        // and leave-room requests.
                        if (Target.MemObjectData.MemID < 10)
                        {
                            PauseTurnAll();
                            MemFucActionList.AddNewFunList(AllMyTemaDie);
                            MemFucActionList.AddLastFunList(ProgressEnging);
                            MemFucActionList.AddLastFunList(ProgressWait);
                            MemFucActionList.AddNewFunList(ProgressEnd);

                            MemState = eBattleState.ENDING;

                            FrmClient.GetInstance.SEND_X2G_CHAR_DUNGEON_DEATH_REQ();
                            FrmClient.GetInstance.OnOutWorldBoss( CWorldBossManager.GetInstance.MemNowRoom.charpk );
                        }

                        if (MemBattleTurnManager.GetSpecialSkillState() == eBATTLE_SPECIAL_STATE.SPECIAL_READY)
                        {
                            MemBattleUI.CancleWorldBossSpecialSkill();
                            MemSpecialAttackerCount = 0;
                            MemBattleTurnManager.ClearSpecialSkill();
                        }

                        // Once a group is wiped, every remaining living object loses all its
                        // battle buffs.
                        foreach (CZoneBattle obj in AllObjectManager.GetInstance.MemObjectList.Values)
                        {
                            if (obj == null)
                                continue;

                            if (obj.GetTotalHP() <= 0)
                                continue;

                            CBattleBuffManager.GetInstance.AllDelete(obj);
                        }
                    }
                    
                    CBattleWorkCamMngr.GetInstance.HitCamera(Target.MemGameObject);
                    return;

                // Leaving the dungeon counts as a loss and queues the ending and end steps.
                case eEVT_BATTLE.DUNGEON_EXIT:
                    MemWinLose.IsWIN = false;
                    MemFucActionList.AddNewFunList(ProgressEnging);
                    MemFucActionList.AddNewFunList(ProgressEnd);
                    return;

                // Damage is the sum of MemAttack.TotalDate over every MY group 0 unit, dead or
                // alive, applied in full to each enemy in group 0. For example, allies with 100,
                // 150 and 200 deal 450 to each enemy.
                case eEVT_BATTLE.ITEM_BUMB:
                    int totaldame = 0;

                    ArrayList lST = GetTeamList(eBattleTeam.MY, 0);
                    ArrayList lET = GetTeamList(eBattleTeam.ENEMY, 0);

                    if (lST == null)
                        break;

                    for (int i = 0; i < lST.Count; ++i)
                    {
                        CZoneBattle lObj = lST[i] as CZoneBattle;
                        if (lObj == null)
                            continue;

                        totaldame += lObj.MemAttack.TotalDate;
                    }

                    bool lCheck = true;

                    for (int i = 0; i < lET.Count; ++i)
                    {
                        CZoneBattle lObj = lET[i] as CZoneBattle;
                        if (lObj == null)
                            continue;

                        // The damage number is shown before the HP check, so it appears even over
                        // an enemy that is already dead.
                        CBattleUIEffectManager.GetInstance.Play(eDamageState.Damage, lObj.MemGameObject.transform, totaldame.ToString());

                        if (lObj.GetTotalHP() <= 0)
                            continue;

                        float lHp = lObj.GetTotalHP();
                        float lLeftHp = lObj.GetTotalHP() - totaldame;

                        // A lethal hit clamps HP to 0, kills the enemy and sends the room-finish
                        // request; otherwise the HP lost, which equals totaldame, is reported.
                        if (lLeftHp <= 0)
                        {
                            lLeftHp = 0;
                            lObj.Died();
                            lObj.MemAnimationSupport.Push("Die");
                            MemBattleUI.DieTarget(lObj.MemTeam, lObj.MemBattleOrder);

                            FrmClient.GetInstance.SEND_MS2_FINISH_BOSS_ROOM_REQ( CWorldBossManager.GetInstance.MemNowRoom.charpk );
                        }
                        else
                        {
                            lCheck = false;
                            lObj.MemAnimationSupport.Push("Damage");
                            MemBattleUI.DamageTarget(lObj.MemTeam, lObj.MemBattleOrder);

                            FrmClient.GetInstance.OnWorldBossRoom( CWorldBossManager.GetInstance.MemNowRoom.charpk, (int) (lHp - lLeftHp) );
                        }

                        lObj.SetTotalHP(lLeftHp);

                        MemBattleUI.SetUIDamageWorldBossHP(lObj.GetTotalHP(), lObj.GetTotalMaxHP());
                    }
                    CSoundPlayerManager.GetInstance.OneShotPlay("Boom_01");

                    // lCheck stays true only if no hit enemy survived; a wipe during READY, the
                    // bomb opening, moves the state to ENDING.
                    if (lCheck == true && MemState == eBattleState.READY)
                        MemState = eBattleState.ENDING;
                    return;
            }

            base.EvtRecvMessage(message_, value0_, value1_, value2_);
        }

        /// <summary>
        /// Returns false as soon as a member of the group (MemID / 10 equal to group_) is alive,
        /// and true otherwise, including when no member matches.
        /// </summary>
        bool CheckDiedTeam(eBattleTeam team_, ulong group_)
        {
            ArrayList Obj = AllObjectManager.GetInstance.FindForTeam(team_);

            int diedCount = 0;
            int allCount = 0;

            foreach (CZoneBattle zone in Obj)
            {
                if (zone.MemObjectData == null)
                    continue;

                if (group_ != (zone.MemObjectData.MemID / 10))
                    continue;

                allCount++;

                if (0 < zone.GetTotalHP())
                    return false;

                ++diedCount;
            }
            return true;
        }

        /// <summary>
        /// Handles no packets here and returns false for every message.
        /// </summary>
        public bool NetRecivePacket(CNewMassage message_)
        {
            return false;
        }


        /// <summary>
        /// Sets each still-living monster in MemMonsterList to 0 HP, plays its death animation and
        /// marks it dead, finishing in a single call.
        /// </summary>
        bool AllMonsterDie()
        {
            foreach (CZoneBattleMonster mon in MemMonsterList.Values)
            {
                if (mon.GetTotalHP() <= 0)
                    continue;
                mon.SetTotalHP(0);
                mon.PlayAnimation("Die");
                mon.Died();
            }
            return true;
        }

        /// <summary>
        /// Kills every MY unit still alive, such as units in other groups, once the player's group
        /// is wiped; it finishes in a single call.
        /// </summary>
        bool AllMyTemaDie()
        {
            foreach(CZoneBattle lObj in AllObjectManager.GetInstance.MemObjectList.Values)
            {
                if (lObj.MemTeam != eBattleTeam.MY)
                    continue;

                if (lObj.GetTotalHP() <= 0)
                    continue;

                lObj.SetTotalHP(0);
                lObj.PlayAnimation("Die");
                lObj.Died();
            }

            return true;
        }

        /// <summary>
        /// Queues a wait, the ending step and the immediate-end step; ENDING stops turn processing
        /// in Update while they run.
        /// </summary>
        public void EndImmediatelyBattle()
        {
            MemFucActionList.AddNewFunList(ProgressWait);
            MemFucActionList.AddLastFunList(ProgressEnging);
            MemFucActionList.AddNewFunList(ProgressImmediatelyEnd);
            MemState = eBattleState.ENDING;
        }

        /// <summary>
        /// Applies the boss HP sent by the server to object 30. After MemIsBossDied is set, HP is
        /// left alone but the damage ranking is still refreshed.
        /// </summary>
        public void UpdateWorldBossHP(int bosshp_, byte count_, List<stDamageInfo> damageRankList_)
        {
            CZoneBattleMonster monObj = AllObjectManager.GetInstance.Find(30) as CZoneBattleMonster;

            if (monObj == null)
                return;

            if (MemIsBossDied == false)
            {
                // On a report of zero or less: the boss dies, the ending steps are queued, the
                // finish and damage-info requests are sent, and MemLastBossHP keeps the reported
                // value before it is clamped to 0.
                if (bosshp_ <= 0)
                {
                    monObj.PlayAnimation("Die");
                    monObj.Died();
                    MemFucActionList.AddNewFunList(ProgressWait);
                    MemFucActionList.AddLastFunList(ProgressEnging);
                    MemFucActionList.AddNewFunList(ProgressEnd);
                    MemState = eBattleState.ENDING;

                    FrmClient.GetInstance.SEND_MS2_FINISH_BOSS_ROOM_REQ( CWorldBossManager.GetInstance.MemNowRoom.charpk );
                    FrmClient.GetInstance.OnRequestWorldBossDamageinfo( CWorldBossManager.GetInstance.MemNowRoom.charpk );

                    CWorldBossManager.GetInstance.MemLastBossHP = bosshp_;

                    MemIsBossDied = true;

                    bosshp_ = 0;
                }

                // HP can only go down here: local 5000 and server 5200 keep 5000, while server
                // 4800 sets 4800.
                float lHP = Mathf.Min(bosshp_, monObj.GetTotalHP());
                monObj.SetTotalHP(lHP);

                MemBattleUI.SetUIDamageWorldBossHP( lHP );
            }
            
            if(damageRankList_ != null)
            {
                // The rank list is shown sorted by damage, highest first.
                MemBattleUI.SetRankListWorldBoss(count_, damageRankList_.OrderByDescending(x => x.damage).ToList());
            }
        }
    }
}
