/*
 * Drives the in-battle HUD. InitSetData records seven screen-anchor roots. Init then walks their
 * children once: each child is handed to the turn-bar, turn-result or buff sub-controllers, or
 * bound by name to the tooltip, special-skill button, auto and pause buttons, team-buff icons,
 * mercenary-change panel or world-boss panels. The battle flow calls one Initailize* method per
 * stage, one *BattleOpen method per fight, the start/end pairs around special skills, and
 * BattleEnd; each fans out to the sub-controllers in a fixed order. Clicks and sub-controller
 * events are filtered here and re-raised through the static MemEvtRecvMessage event, with MemState
 * and MemBattleKind deciding what a click may do. Release and Destroy tear the pieces down and
 * unhook the shared static event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace ObleBex
{
    /// <summary>
    /// MemWin, MemInit and MemOpen come from INGUIWin; this class reads MemWin in InitSetData,
    /// guards Init with MemInit and counts Open/Close calls in MemOpen.
    /// </summary>
    public class CUIBattle : INGUIWin
    {
        //battle states.
        CBattleManager.eBattleState MemState = CBattleManager.eBattleState.READY;

        //types
        BattleKind MemBattleKind;

        //generated objects
        GameObject MemTopLeftObj;
        /// <summary>
        /// MemTopLeftObj through MemCenterObj are the seven anchor roots filled by InitSetData.
        /// Init scans the first child of each, Open, Close and HideWin toggle them together, and
        /// BossDirect shows only MemTopObj and MemBottomObj during a boss intro.
        /// </summary>
        GameObject MemTopObj;
        GameObject MemTopRightObj;
        GameObject MemBottomLeftObj;
        GameObject MemBottomObj;
        GameObject MemBottomRightObj;
        GameObject MemCenterObj;
        /// <summary>
        /// The four turn controllers are built in the constructor, and built again in Init if
        /// Destroy nulled them. Init offers every scanned child to them first, so whatever they
        /// claim is never matched by name.
        /// </summary>
        CUIBattleTurnMy MemTurnMy;
        CUIBattleTurnResultMy MemTurnResultMy;
        CUIBattleTurnEnemy MemTurnEnemy;
        CUIBattleTurnResultEnemy MemTurnResultEnemy;
        /// <summary>
        /// Tooltip built from the child named "SkillExplain"; it stays null until Init finds that
        /// child, and every Initailize* and battle-open method then uses it.
        /// </summary>
        CBattleSkillExPlain MemBattleSkillExplain = null;

        /// <summary>
        /// Label of the child named "Name"; its parent is hidden while the player's special skill
        /// plays and shown again when it ends.
        /// </summary>
        UILabel MemDungeonName;
        /// <summary>
        /// Set to the grandparent of "BossName_Bot", so showing or hiding it toggles that whole
        /// branch, not just the label.
        /// </summary>
        GameObject MemBossName;
        GameObject MemTop;
        UILabel MemBossText;
        /// <summary>
        /// Special-skill widget from the child named "Hab"; Init calls InitData on it and hooks its
        /// event right after the scan, so the prefab must contain that child.
        /// </summary>
        CUIBattleSpecialSkill MemBattleSpecialSkill = null;
        /// <summary>
        /// Auto toggle icon. EvtUIMenuClick reads sellectIconNum 1 as on, and InitailizeAuto and
        /// the tutorial and rank branches force it to 1.
        /// </summary>
        UIImagesIcon MemAuto;
        UISprite MemPause;

        /// <summary>
        /// Init adds exactly four textures, Buff0 to Buff3. SetTeamBuff indexes slots 0 to 3
        /// directly, so it relies on that count.
        /// </summary>
        List<UITexture> MemTeamBuff = new List<UITexture>();
        GameObject MemTeamBuffRoot;
        /// <summary>
        /// The soldier-change panel and both buff controllers are also recreated in Init when null.
        /// Destroy clears them and resets MemInit, so Init can run again.
        /// </summary>
        CUISoldierChange MemSoldierChange = new CUISoldierChange();
        CUIBattleBuffMyTeam MemBuffMyTeam = new CUIBattleBuffMyTeam();
        CUIBattleBuffEnemyTeam MemBuffEnemyTeam = new CUIBattleBuffEnemyTeam();
        
        /// <summary>
        /// Local scale of the auto effect: the prefab's x and y multiplied by 7.5 times the
        /// resolution ratio in CreateSkillAutoEffect.
        /// </summary>
        Vector3 MemStartScaleAutoEffect;
        /// <summary>
        /// Auto-battle effect, instantiated once under the UI camera's Anchor-Center. Later
        /// Initailize* calls reuse it because of the null check in CreateSkillAutoEffect, and
        /// Release destroys it.
        /// </summary>
        GameObject MemSkillAutoEffect = null;

        /// <summary>
        /// World-boss panels. Init fills their two halves from "WorldBossBattle" and
        /// "WorldBossInfo", then closes them right after the scan.
        /// </summary>
        CUIWorldBossInfo MemUIWorldBoss = new CUIWorldBossInfo(); 

        /// <summary>
        /// Off-screen local position, 10000 units along x, where EffectOff(true) parks the auto
        /// effect.
        /// </summary>
        Vector3 MemHidePos = new Vector3(10000f, 0.0f, 0.0f);
        Vector3 MemZeroPos = new Vector3(0f, 0f, 0f);

        //인트로 데이터.
        public string MemBoss = "";
        /// <summary>
        /// MemBoss is the name BossDirect passes to SetBossName. MemAlphaFlag turns true when the
        /// boss name is shown and false when it is moved off-screen.
        /// </summary>
        public bool MemAlphaFlag = false;

        //튜토리얼 처리.
        GameObject MemTutorial_MyTurn_Tutorial;
        /// <summary>
        /// Position the auto effect had before EffectOff(true) moved it away. EffectOff(false)
        /// restores it, so calling false first puts the effect at the origin.
        /// </summary>
        Vector3 MemSkillAutoEffectPos = Vector3.zero;

        /// <summary>
        /// Builds every sub-controller up front so Update and Init's scan can call them before any
        /// stage setup. The widget references found by name stay null until Init.
        /// </summary>
        public CUIBattle()
        {
            MemBattleSkillExplain = null;
            MemBattleSpecialSkill = null;
            MemTurnMy = new CUIBattleTurnMy();
            MemTurnResultMy = new CUIBattleTurnResultMy();
            MemTurnEnemy = new CUIBattleTurnEnemy();
            MemTurnResultEnemy = new CUIBattleTurnResultEnemy();
            MemSoldierChange = new CUISoldierChange();
            MemBuffMyTeam = new CUIBattleBuffMyTeam();
            MemBuffEnemyTeam = new CUIBattleBuffEnemyTeam();
            
            MemTeamBuff = new List<UITexture>();
            MemAuto = null;
            MemPause = null;
            MemSkillAutoEffect = null;
            MemUIWorldBoss = new CUIWorldBossInfo();

            MemState = CBattleManager.eBattleState.READY;
        }

        //Event
        public static event CBattleManager.FucEvtRecvMessage MemEvtRecvMessage;

        //세팅.
        public void InitSetData(int count_)
        {
            // Stores whatever MemWin currently holds as one of the seven anchors. The caller must
            // point MemWin at each anchor root and call this with indices 0 to 6 before Init.
            // Indices 8 and 9 are accepted and ignored, and any other index, including 7, changes
            // nothing. Example: MemWin at the top-right root with count_ 2 fills MemTopRightObj.
            if (0 == count_) MemTopLeftObj = MemWin;
            else if (1 == count_) MemTopObj = MemWin;
            else if (2 == count_) MemTopRightObj = MemWin;
            else if (3 == count_) MemBottomLeftObj = MemWin;
            else if (4 == count_) MemBottomObj = MemWin;
            else if (5 == count_) MemBottomRightObj = MemWin;
            else if (6 == count_) MemCenterObj = MemWin;
            else if (8 == count_) { }
            else if (9 == count_) { }
        }

        /// <summary>
        /// Binds every widget once per MemInit cycle. All seven anchors must be set, since the
        /// first child of each is read and its direct children are the widgets. Each widget is
        /// offered to the turn and buff controllers in order, and the first that returns true
        /// claims it; only unclaimed widgets are matched by name. Afterwards the result rows and
        /// special-skill gauge are initialised, the world-boss panels hidden, and EvtUIRecvMessage
        /// hooked to the result rows' static event and the special-skill event.
        /// </summary>
        public override void Init()
        {
            // A second call after a completed Init does nothing; Destroy sets MemInit back to
            // false, which lets it run again.
            if (true == MemInit) return;

            base.Init();

            // Destroy nulls these, so a re-Init after Destroy rebuilds them before the scan uses
            // them.
            if (null == MemTurnMy) MemTurnMy = new CUIBattleTurnMy();
            if (null == MemTurnResultMy) MemTurnResultMy = new CUIBattleTurnResultMy();
            if (null == MemTurnEnemy) MemTurnEnemy = new CUIBattleTurnEnemy();
            if (null == MemTurnResultEnemy) MemTurnResultEnemy = new CUIBattleTurnResultEnemy();
            if (null == MemSoldierChange) MemSoldierChange = new CUISoldierChange();
            if (null == MemBuffMyTeam) MemBuffMyTeam = new CUIBattleBuffMyTeam();
            if (null == MemBuffEnemyTeam) MemBuffEnemyTeam = new CUIBattleBuffEnemyTeam();
            
            if (null == MemTeamBuff) MemTeamBuff = new List<UITexture>();
            if (null == MemUIWorldBoss) MemUIWorldBoss = new CUIWorldBossInfo();
            
            GameObject[] Go = new GameObject[]
            {
                MemTopLeftObj,
                MemTopObj,
                MemTopRightObj,
                MemBottomLeftObj,
                MemBottomObj,
                MemBottomRightObj,
                MemCenterObj
            };

            for (int j = 0; j < Go.Length; j++)
            {
                // Only the first child of each anchor is scanned; widgets nested deeper are
                // reached only through the objects that own them.
                Transform UiObj = Go[j].transform.GetChild(0);

                for (int i = 0; i < UiObj.transform.childCount; i++)
                {
                    GameObject Obj = UiObj.GetChild(i).gameObject;

                    //턴바.
                    if (true == MemTurnMy.SetData(Obj.transform)) continue;
                    //턴바 스킬 아이콘.
                    else if (true == MemTurnResultMy.SetData(Obj.transform)) continue;
                    //턴바 .
                    else if (true == MemTurnEnemy.SetData(Obj.transform)) continue;
                    //턴바 스킬 아이콘.
                    else if (true == MemTurnResultEnemy.SetData(Obj.transform)) continue;
                    
                    //버프 프리팹 소유자가 가진값을 토대로 가지고있는 버프를 생성.
                    else if (true == MemBuffMyTeam.Init(Obj.transform)) continue;
                    //버프 프리팹 소유자가 가진값을 토대로 가지고있는 버프를 생성.
                    else if (true == MemBuffEnemyTeam.Init(Obj.transform)) continue;
                    
                    //스킬 툴팁.
                    if ("SkillExplain" == Obj.name)
                    {
                        MemBattleSkillExplain = new CBattleSkillExPlain(Obj);
                        // The tooltip starts hidden until a skill is selected.
                        MemBattleSkillExplain.Close();
                    }
                    //BossName_Top.
                    else if ("BossName_Top" == Obj.name)
                    {
                        MemTop = Obj.transform.gameObject;
                        // BossName_Top and the BossName_Bot branch start hidden; SetBossName(true)
                        // activates them.
                        MemTop.SetActive(false);
                    }
                    //BossName_Bot.
                    else if ("BossName_Bot" == Obj.name)
                    {
                        MemBossName = Obj.transform.parent.parent.gameObject;
                        // The boss name text is the "Boss_text" label under BossName_Bot.
                        MemBossText = Obj.transform.FindChild("Boss_text").GetComponent<UILabel>();

                        MemBossName.SetActive(false);
                    }
                    //필드이름.
                    else if ("Name" == Obj.name)
                    {
                        MemDungeonName = Obj.GetComponent<UILabel>();
                    }
                        //스페셜 버튼.
                    else if ("Hab" == Obj.name)
                    {
                        MemBattleSpecialSkill = new CUIBattleSpecialSkill(Obj);
                    }
                        //자동.
                    else if ("Auto" == Obj.name)
                    {
                        MemAuto = Obj.GetComponent<UIImagesIcon>();
                        // Auto and Stop both route clicks to EvtUIMenuClick, which tells them
                        // apart by comparing GameObjects. Both start hidden until a stage setup or
                        // battle open shows them.
                        UIEventListener.Get(Obj).onClick = EvtUIMenuClick;

                        MemAuto.gameObject.SetActive(false);
                    }
                        //일시 정지.
                    else if ("Stop" == Obj.name)
                    {
                        MemPause = Obj.GetComponent<UISprite>();

                        UIEventListener.Get(Obj).onClick = EvtUIMenuClick;

                        MemPause.gameObject.SetActive(false);
                    }
                        //팀 버프.
                    else if ("TeamBuff" == Obj.name)
                    {
                        // Expects children Buff0, Buff1, Buff2 and Buff3, added in that order so
                        // the list index equals the number in the name.
                        for (int k = 0; k < 4; k++)
                        {
                            UITexture Buffs = Obj.transform.FindChild("Buff" + k).GetComponent<UITexture>();
                            MemTeamBuff.Add(Buffs);
                        }

                        MemTeamBuffRoot = Obj;
                    }
                        //동료 교체.
                    else if ("SoldierChange" == Obj.name)
                    {
                        // The SoldierChange object itself becomes the panel root, which is why
                        // EvtUIMenuClick can recognise its clicks by the name "SoldierChange".
                        MemSoldierChange.Init(Obj.transform);
                    }
                    else if ("WB_BossUI" == Obj.name)
                    {
                    }
                        //월드보스 - 대미지.
                    else if ("WorldBossBattle" == Obj.name)
                    {
                        // The same CUIWorldBossInfo receives both halves; the anchor kind decides
                        // which fields its Init fills.
                        MemUIWorldBoss.Init(Obj.transform, eANCHOR_KIND.TOP_RIGHT);
                    }
                        //월드보스 - 보스정보.
                    else if ("WorldBossInfo" == Obj.name)
                    {
                        MemUIWorldBoss.Init(Obj.transform, eANCHOR_KIND.TOP_LEFT);
                    }
                }
            }

            //턴게이지 초기화 시작.
            MemTurnResultMy.InitData();
            // These run after the scan because they use widgets the scan bound; the special-skill
            // call needs a "Hab" child to have been found.
            MemTurnResultEnemy.InitData();
            MemBattleSpecialSkill.InitData();

            // Close touches both world-boss roots, so the prefab needs both "WorldBossBattle" and
            // "WorldBossInfo".
            MemUIWorldBoss.Close();

            // The result-row event is static, so Destroy must remove this handler; otherwise a
            // destroyed instance would keep receiving selections.
            CUIBattleTurnResultMy.MemUIEvtRecvMessage += EvtUIRecvMessage;
            MemBattleSpecialSkill.MemUIEvtRecvMessage += EvtUIRecvMessage;

            // Hooks the soldier-change root's click to EvtUIMenuClick; Destroy removes the same
            // delegate.
            MemSoldierChange.InitData(EvtUIMenuClick);
        }

        public override void Open()
        {
            // MemOpen counts nested opens, and Close hides only when it returns to zero. Example:
            // Open, Open, Close leaves MemOpen at 1 and the HUD visible.
            MemOpen += 1;

            if (null != MemWin)
            {
                // Six anchors are shown here; MemBottomObj keeps whatever state it had.
                MemTopLeftObj.SetActive(true);
                MemTopObj.SetActive(true);
                MemTopRightObj.SetActive(true);
                MemBottomLeftObj.SetActive(true);
                MemBottomRightObj.SetActive(true);
                MemCenterObj.SetActive(true);

                // Opening the battle HUD also stops automatic movement through CAutoMoveManager.
                CAutoMoveManager.GetInstance.Stop(true);
            }
        }

        public override void Close()
        {
            MemOpen -= 1;

            // Nothing is hidden until the last matching Close, and only while MemWin is set.
            if (null != MemWin && 0 == MemOpen)
            {
                MemTopLeftObj.SetActive(false);
                MemTopObj.SetActive(false);
                MemTopRightObj.SetActive(false);
                MemBottomLeftObj.SetActive(false);
                MemBottomObj.SetActive(false);
                MemBottomRightObj.SetActive(false);
                MemCenterObj.SetActive(false);
            }
        }

        public void HideWin()
        {
            // Unlike Close, hides at once and leaves MemOpen unchanged. It also hides the auto
            // effect and the special-skill widget, so CreateSkillAutoEffect must already have
            // produced the effect.
            MemTopLeftObj.SetActive(false);
            MemTopObj.SetActive(false);
            MemTopRightObj.SetActive(false);
            MemBottomLeftObj.SetActive(false);
            MemBottomObj.SetActive(false);
            MemBottomRightObj.SetActive(false);
            MemCenterObj.SetActive(false);

            CloseSkillAutoEffect();
            MemBattleSpecialSkill.Close();
        }

        /// <summary>
        /// Resets every widget for a normal stage. Turn bars and result rows are closed and
        /// cleared, and the selection and touch effects created. The special-skill gauge is cleared
        /// and its effects created, the auto effect ensured, and team buffs redrawn. The
        /// mercenary-change state returns to NONE and all buff tags are cleared. Auto, pause and
        /// the team-buff root end up visible, and the kind is NORMAL, which lets the auto button
        /// toggle.
        /// </summary>
        public void InitailizeDungeon()
        {
            MemTurnMy.Close();
            MemTurnMy.Clear();
            MemTurnEnemy.Close();
            MemTurnEnemy.Clear();

            MemTurnResultMy.CreateSkillSelectedEff();
            MemTurnResultMy.CreateSkillSelectedEffect();
            MemTurnResultMy.CreateSkillTouchEffect();
            MemTurnResultMy.Close();
            MemTurnResultMy.Clear();

            MemTurnResultEnemy.Close();
            MemTurnResultEnemy.Clear();

            MemBattleSkillExplain.Close();

            //필드 이름.

            SetDungeonName(CMapDataManager.GetInstance.GetZoneName(CMapDataManager.GetInstance.MemZone.ID));

            MemBattleSpecialSkill.Clear();
            MemBattleSpecialSkill.CreateBGGaugeBarEffect();
            MemBattleSpecialSkill.CreateFullGaugeEffct();
            MemBattleSpecialSkill.CreateClickGaugeEffct();
            
            CreateSkillAutoEffect(MemAuto.transform); //자동.

            SetTeamBuff();
            MemSoldierChange.Close();
            // Clear returns the mercenary-change state to NONE, so BattleOpen will not reopen the
            // panel until OpenSoldierChange makes it READY again.
            MemSoldierChange.Clear();

            ClearAllTexture(0);
            ClearAllTexture(1);

            MemAuto.gameObject.SetActive(true);
            MemPause.gameObject.SetActive(true);

            MemTeamBuffRoot.SetActive(true);

            MemBattleKind = BattleKind.NORMAL;
        }

        /// <summary>
        /// Same reset as InitailizeDungeon, except that auto and pause end hidden, so they cannot
        /// be clicked until a later call shows them; the kind is still NORMAL.
        /// </summary>
        public void InitailizeTutorial()
        {
            MemTurnMy.Close();
            MemTurnMy.Clear();
            MemTurnEnemy.Close();
            MemTurnEnemy.Clear();

            MemTurnResultMy.CreateSkillSelectedEff();
            MemTurnResultMy.CreateSkillSelectedEffect();
            MemTurnResultMy.CreateSkillTouchEffect();
            MemTurnResultMy.Close();
            MemTurnResultMy.Clear();

            MemTurnResultEnemy.Close();
            MemTurnResultEnemy.Clear();

            MemBattleSkillExplain.Close();

            //필드 이름.

            SetDungeonName(CMapDataManager.GetInstance.GetZoneName(CMapDataManager.GetInstance.MemZone.ID));

            MemBattleSpecialSkill.Clear();
            MemBattleSpecialSkill.CreateBGGaugeBarEffect();
            MemBattleSpecialSkill.CreateFullGaugeEffct();
            MemBattleSpecialSkill.CreateClickGaugeEffct();

            CreateSkillAutoEffect(MemAuto.transform); //자동.

            SetTeamBuff();
            MemSoldierChange.Close();
            MemSoldierChange.Clear();

            ClearAllTexture(0);
            ClearAllTexture(1);

            MemAuto.gameObject.SetActive(false);
            MemPause.gameObject.SetActive(false);
            MemTeamBuffRoot.SetActive(true);

            MemBattleKind = BattleKind.NORMAL;
        }
        /// <summary>
        /// Only switches the kind to RANK; no widget is reset. RANK makes InitailizeAuto light the
        /// auto icon and makes a click on it keep it on with notice 2172.
        /// </summary>
        public void InitailizeRank()
        {
            MemBattleKind = BattleKind.RANK;
        }

        /// <summary>
        /// World-boss variant of the reset. The special-skill widget is closed afterwards, the
        /// team-buff root is hidden, and auto and pause visibility is left unchanged.
        /// WorldBossBattleOpen shows them and the buff root again. The kind becomes WORLD_BOSS.
        /// </summary>
        public void InitailizeWorldBoss()
        {
            MemTurnMy.Close();
            MemTurnMy.Clear();
            MemTurnEnemy.Close();
            MemTurnEnemy.Clear();

            MemTurnResultMy.CreateSkillSelectedEff();
            MemTurnResultMy.CreateSkillSelectedEffect();
            MemTurnResultMy.CreateSkillTouchEffect();
            MemTurnResultMy.Close();
            MemTurnResultMy.Clear();

            MemTurnResultEnemy.Close();
            MemTurnResultEnemy.Clear();

            MemBattleSkillExplain.Close();

            //필드 이름.
            SetDungeonName(CMapDataManager.GetInstance.GetZoneName(CMapDataManager.GetInstance.MemZone.ID));

            MemBattleSpecialSkill.Clear();
            MemBattleSpecialSkill.CreateBGGaugeBarEffect();
            MemBattleSpecialSkill.CreateFullGaugeEffct();
            MemBattleSpecialSkill.CreateClickGaugeEffct();
            MemBattleSpecialSkill.Close();
            
            CreateSkillAutoEffect(MemAuto.transform); //자동.

            SetTeamBuff();
            MemTeamBuffRoot.SetActive(false);


            MemSoldierChange.Close();
            MemSoldierChange.Clear();

            ClearAllTexture(0);
            ClearAllTexture(1);

            MemBattleKind = BattleKind.WORLD_BOSS;
        }

        /// <summary>
        /// Only lights the auto icon and plays its effect; it never sets CPlayerManager.MemIsAuto
        /// or raises an event. It runs when auto was already on, in a rank battle, or when the
        /// tutorial value is NONE.
        /// </summary>
        public void InitailizeAuto()
        {
            if(true == CPlayerManager.GetInstance.MemIsAuto || BattleKind.RANK == MemBattleKind || eTUTORIAL.NONE == CPlayerManager.GetInstance.MyPlayerData.MemTutorial)
            {
                MemAuto.MemIndex = 1;
                MemAuto.sellectIconNum = 1;

                OpenSkillAutoEffect(MemAuto.transform.position, 1.0f);
            }
        }
        
        /// <summary>
        /// Swaps the incoming mercenary into the turn bar and revives its result row, then opens
        /// the row. In manual mode its skill list and character are turned on; in auto mode the
        /// auto variant is used instead.
        /// </summary>
        public void MercenaryChange(ushort slot_)
        {
            MemTurnMy.MercenaryChange(slot_);
            MemTurnResultMy.RevivalTarget(slot_);
            
            if(false == CPlayerManager.GetInstance.MemIsAuto)
            {
                MemTurnResultMy.TurnOnSkillList(slot_);
                MemTurnResultMy.TurnOnChar(slot_);
            }
            else
            {
                MemTurnResultMy.AutoTurnOnChar(slot_);
            }
        }

        /// <summary>
        /// The result row is revived before the turn bar places the slot at currPosX_; IsturnEnd_
        /// is passed on to the bar.
        /// </summary>
        public void Revival(ushort slot_, bool IsturnEnd_, float currPosX_)
        {
            MemTurnResultMy.RevivalTarget(slot_);
            MemTurnMy.RevivalTarget(slot_, currPosX_, IsturnEnd_);
        }

        /// <summary>
        /// Per-frame fan-out to every sub-controller. Each call is null-guarded because Destroy
        /// nulls most of these fields.
        /// </summary>
        public override void Update()
        {
            if (null != MemTurnEnemy) MemTurnEnemy.Update();
            if (null != MemTurnMy) MemTurnMy.Update();
            if (null != MemTurnResultMy) MemTurnResultMy.Update();
            if (null != MemTurnResultEnemy) MemTurnResultEnemy.Update();
            if (null != MemBattleSkillExplain) MemBattleSkillExplain.Update();
            if (null != MemBattleSpecialSkill) MemBattleSpecialSkill.Update();
            if (null != MemSoldierChange) MemSoldierChange.Update();
            if (null != MemBuffMyTeam) MemBuffMyTeam.Update();
            if (null != MemBuffEnemyTeam) MemBuffEnemyTeam.Update();
            if (null != MemUIWorldBoss) MemUIWorldBoss.Update();
        }

        //배틀 오픈.
        public void BattleOpen()
        {
            // Opens a normal fight. Unlike BattleRankOpen, the enemy bar and result rows are
            // cleared before the enemy results open. The soldier-change panel reopens only in
            // READY or RESERVE, so it stays shut before SetData and after the change is used.
            // Setting START lets auto toggles raise events.
            MemTurnMy.OpenBar();
            MemTurnResultMy.Open();

            MemTurnEnemy.OpenBar();
            MemTurnEnemy.Clear();
            MemTurnResultEnemy.Clear();
            MemTurnResultEnemy.Open();
            MemBattleSkillExplain.Close();

            if(CUISoldierChange.MERCENARY_CHANGE_STATE.MERCENARY_CHANGEED != MemSoldierChange.GetMercenaryChangeState() &&
                CUISoldierChange.MERCENARY_CHANGE_STATE.NONE != MemSoldierChange.GetMercenaryChangeState())
                MemSoldierChange.Open();
            
            MemState = CBattleManager.eBattleState.START;
        }

        //배틀 오픈.
        public void BattleRankOpen()
        {
            // Same as BattleOpen, except that the enemy turn bar and results are not cleared
            // first.
            MemTurnMy.OpenBar();
            MemTurnResultMy.Open();

            MemTurnEnemy.OpenBar();
            MemTurnResultEnemy.Open();
            MemBattleSkillExplain.Close();

            if (CUISoldierChange.MERCENARY_CHANGE_STATE.MERCENARY_CHANGEED != MemSoldierChange.GetMercenaryChangeState() &&
                CUISoldierChange.MERCENARY_CHANGE_STATE.NONE != MemSoldierChange.GetMercenaryChangeState())
                MemSoldierChange.Open();

            MemState = CBattleManager.eBattleState.START;
        }


        //월드보스 배틀오픈
        public void WorldBossBattleOpen(float hp, float maxhp, string bossname_, int bosslevel_, int bossImgnum_)
        {
            // World-boss fights have no enemy turn bar or enemy results. The boss panel opens with
            // HP, name, level and image, and the mercenary-change panel is closed. Auto, pause and
            // the team-buff root, hidden by InitailizeWorldBoss, are shown again, and
            // InitailizeAuto runs after auto is shown.
            MemTurnMy.OpenBar();
            MemTurnResultMy.Open();
            MemBattleSkillExplain.Close();

            MemBattleSpecialSkill.Open();

            MemSoldierChange.Close();
            MemUIWorldBoss.Open(hp, maxhp, bossname_, bosslevel_, bossImgnum_);

            MemAuto.gameObject.SetActive(true);
            MemPause.gameObject.SetActive(true);

            InitailizeAuto();

            MemTeamBuffRoot.SetActive(true);

            MemState = CBattleManager.eBattleState.START;
        }

        //배틀 시작.
        public void BattleStart(bool isfinalwave_)
        {
            // The final-wave flag goes to the special-skill widget together with a fixed false.
            MemBattleSpecialSkill.BattleStart(isfinalwave_, false);
        }

        public void BattleAllDieEnemyTeam()
        {
            // Once all enemies are down, only the mercenary-change panel closes.
            MemSoldierChange.Close();
        }

        //배틀 종료.
        public void BattleEnd()
        {
            // Closes and clears the enemy side, but only closes the player's bars and rows; the
            // next Initailize* call clears those. Both buff tag sets are cleared, and MemState
            // becomes END, which stops auto toggles from raising events.
            MemTurnMy.Close();
            MemTurnResultMy.Close();
            MemTurnEnemy.Close();
            MemTurnEnemy.Clear();
            MemTurnResultEnemy.Close();
            MemTurnResultEnemy.Clear();
            MemBattleSkillExplain.Close();

            MemBattleSpecialSkill.BattleEnd();
            MemSoldierChange.Close();

            ClearAllTexture(0);
            ClearAllTexture(1);

            MemState = CBattleManager.eBattleState.END;
        }

        //스페셜 시작.
        public void StartSpecialSkill()
        {
            // Hides almost all of the HUD for the player's special skill. That covers the player
            // gauge (not the whole bar), the enemy bar, both result sets, the special-skill widget
            // with its gauge cleared, auto button and effect, pause, the dungeon name's parent and
            // every buff tag. EndSpecialSkill shows these again; CancleSpecialSkill restores
            // gauges, result rows and buff tags.
            MemTurnMy.CloseGague();
            MemTurnEnemy.Close();

            MemTurnResultMy.Close();
            MemTurnResultEnemy.Close();

            MemBattleSpecialSkill.Close();
            MemBattleSpecialSkill.ClearGague();

            MemAuto.gameObject.SetActive(false);
            // The auto effect must already exist; the Initailize* methods create it.
            MemSkillAutoEffect.SetActive(false);

            MemPause.gameObject.SetActive(false);

            MemDungeonName.transform.parent.gameObject.SetActive(false);

            MemBuffMyTeam.SetAllEnable(false);
            MemBuffEnemyTeam.SetAllEnable(false);
        }

        //스페셜 취소
        public void CancleSpecialSkill()
        {
            // Brings back gauges, result rows and buff tags, returns the special-skill widget to
            // its unselected state, and ends the work camera with a null callback.
            MemTurnMy.OpenGauge();
            MemTurnEnemy.OpenGauge();

            MemTurnResultMy.OpenGague();
            MemTurnResultEnemy.Open();

            MemBattleSpecialSkill.CancleSelected();
            
            CBattleWorkCamMngr.GetInstance.EndCamera(null);

            MemBuffMyTeam.SetAllEnable(true);
            MemBuffEnemyTeam.SetAllEnable(true);
        }

        //스페셜 끝.
        public void EndSpecialSkill()
        {
            MemTurnMy.OpenGauge();
            MemTurnEnemy.OpenGauge();

            MemTurnResultMy.OpenGague();
            MemTurnResultEnemy.Open();

            MemBattleSpecialSkill.Open();

            MemAuto.gameObject.SetActive(true);
            MemPause.gameObject.SetActive(true);

            // The auto effect reappears only if auto mode is on, while auto and pause buttons are
            // always shown.
            MemSkillAutoEffect.SetActive(CPlayerManager.GetInstance.MemIsAuto);

            MemDungeonName.transform.parent.gameObject.SetActive(true);

            MemBuffMyTeam.SetAllEnable(true);
            MemBuffEnemyTeam.SetAllEnable(true);

            CBattleWorkCamMngr.GetInstance.EndCamera(null);
        }

        //적 스페셜 시작.
        public void StartEnemySpecialSkill()
        {
            // Like StartSpecialSkill, but the dungeon name stays visible, and the special-skill
            // widget is told about the enemy skill instead of being closed.
            MemTurnMy.CloseGague();
            MemTurnEnemy.Close();

            MemTurnResultMy.Close();
            MemTurnResultEnemy.Close();

            MemBattleSpecialSkill.StartEnemySpecialSkill();

            MemAuto.gameObject.SetActive(false);
            MemSkillAutoEffect.SetActive(false);

            MemPause.gameObject.SetActive(false);

            MemBuffMyTeam.SetAllEnable(false);
            MemBuffEnemyTeam.SetAllEnable(false);
        }

        //적 스페셜 끝.
        public void EndEnemySpecialSkill()
        {
            // Mirror of StartEnemySpecialSkill; the auto effect again follows
            // CPlayerManager.MemIsAuto.
            MemTurnMy.OpenGauge();
            MemTurnEnemy.OpenGauge();

            MemTurnResultMy.OpenGague();
            MemTurnResultEnemy.Open();

            MemBattleSpecialSkill.EndEnemySpecialSkill();

            MemAuto.gameObject.SetActive(true);
            MemPause.gameObject.SetActive(true);

            MemSkillAutoEffect.SetActive(CPlayerManager.GetInstance.MemIsAuto);

            MemBuffMyTeam.SetAllEnable(true);
            MemBuffEnemyTeam.SetAllEnable(true);

            CBattleWorkCamMngr.GetInstance.EndCamera(null);
        }

        //월드보스 스킬 사용을 취소했을때.
        public void CancleWorldBossSpecialSkill()
        {
            // World-boss fights have only the player's side, so only the player's gauge, results
            // and buff tags are restored.
            MemTurnMy.OpenGauge();
            MemTurnResultMy.OpenGague();

            MemBattleSpecialSkill.CancleSelected();
            MemBuffMyTeam.SetAllEnable(true);
        }

        //월드보스 스킬 사용을 몬스터가 끝냈을 때.
        public void EndWorldBossSpecialSkill()
        {
            // World-boss mirror of EndSpecialSkill; it restores only the player's side before
            // ending the work camera.
            MemTurnMy.OpenGauge();
            MemTurnResultMy.OpenGague();

            MemBattleSpecialSkill.Open();

            MemAuto.gameObject.SetActive(true);
            MemPause.gameObject.SetActive(true);

            MemBuffMyTeam.SetAllEnable(true);

            MemSkillAutoEffect.SetActive(CPlayerManager.GetInstance.MemIsAuto);

            MemDungeonName.transform.parent.gameObject.SetActive(true);

            CBattleWorkCamMngr.GetInstance.EndCamera(null);
        }

        //특정 슬롯의 게이지를 Off.
        public void UseSelectedSkill(ushort slot_, ushort skillcode_)
        {
            // Both this and UsedSelectedSkill close the selection effect after switching off the
            // slot's skill; they differ only in which result-row call they make.
            MemTurnResultMy.UseSkillOff(slot_, skillcode_);
            MemTurnResultMy.CloseSkillEffect();
        }

        public void UsedSelectedSkill(ushort slot_, ushort skillcode_)
        {
            MemTurnResultMy.UsedSkillOff(slot_, skillcode_);
            MemTurnResultMy.CloseSkillEffect();
        }

        /// <summary>
        /// Any team other than MY is treated as the enemy. The slot leaves its side's turn bar and
        /// result row, and its buff tags are cleared.
        /// </summary>
        public void DieTarget(eBattleTeam tema_, ushort slot_)
        {
            if(eBattleTeam.MY == tema_)
            {
                MemTurnMy.DieTarget(slot_);
                MemTurnResultMy.DieTarget(slot_);

                MemBuffMyTeam.ClearTexture(slot_);
            }
            else
            {
                MemTurnEnemy.DieTarget(slot_);
                MemTurnResultEnemy.DieTarget(slot_);

                MemBuffEnemyTeam.ClearTexture(slot_);
            }
        }

        //스킬선택을 취소 했을 때.
        public void CancleSelectedSkill()
        {
            // Only the selection effect closes; the tooltip keeps its current state.
            MemTurnResultMy.CloseSkillEffect();
        }

        //전투시 데미지.
        public void DamageTarget(eBattleTeam tema_, ushort slot_)
        {
            // As in DieTarget, every non-MY team goes to the enemy result rows.
            if (eBattleTeam.MY == tema_)
            {
                MemTurnResultMy.DamageTarget(slot_);
            }
            else
            {
                MemTurnResultEnemy.DamageTarget(slot_);
            }
        }

        //Special Skill Bar가 %로 변환되어서 계산되기때문에 아래와같이 사용함.
        public void SetSpecialSkillPoint(float point_)
        {
            MemBattleSpecialSkill.SetPoint(point_);
        }

        /// <summary>
        /// Frees the special-skill effects, the auto effect and the world-boss panel helpers, and
        /// drops the team-buff root. It does not unhook events; Destroy does. Destroy skips the
        /// world-boss panel if this ran first, because the field is already null.
        /// </summary>
        public void Release()
        {
            //게이지.
            if (null != MemBattleSpecialSkill)
            {
                MemBattleSpecialSkill.Close();
                MemBattleSpecialSkill.Clear();
                MemBattleSpecialSkill.DestroyEffect();
            }

            //일단 누가 만들어 오는지 몰라서 여기서 지워줌.
            if (null != MemSkillAutoEffect)
            {
                // Destroyed and nulled so that a later CreateSkillAutoEffect builds a fresh effect
                // instead of keeping a destroyed one.
                GameObject.Destroy(MemSkillAutoEffect);
                MemSkillAutoEffect = null;
            }

            if(null != MemUIWorldBoss)
            {
                MemUIWorldBoss.Destroy();
                MemUIWorldBoss = null;
            }

            if(null != MemTeamBuffRoot)
            {
                MemTeamBuffRoot = null;
            }

            // Resets Unity's global time scale, which affects the whole game, not just this HUD.
            Time.timeScale = 1f;
        }

        /// <summary>
        /// Full teardown: sub-controllers are released and nulled, the click delegate removed from
        /// the soldier-change root, the static result-row event unhooked, and the seven anchors
        /// destroyed. MemInit is cleared and MemWin nulled, so Init can rebuild once new anchors
        /// are supplied through InitSetData.
        /// </summary>
        public override void Destroy()
        {
            if (null != MemTurnMy)
            {
                MemTurnMy.Release();
                MemTurnMy = null;
            }

            if (null != MemTurnResultMy)
            {
                MemTurnResultMy.Destroy();
                MemTurnResultMy = null;
            }

            if (null != MemTurnEnemy)
            {
                MemTurnEnemy.Release();
                MemTurnEnemy = null;
            }

            if (null != MemTurnResultEnemy)
            {
                MemTurnResultEnemy.Release();
                MemTurnResultEnemy = null;
            }

            if (null != MemBattleSkillExplain)
            {
                MemBattleSkillExplain.Release();
            }

            if (null != MemBattleSpecialSkill)
            {
                MemBattleSpecialSkill.Clear();
                MemBattleSpecialSkill.Destroy();
                // Unhooked so the special-skill widget no longer calls back into this HUD.
                MemBattleSpecialSkill.MemUIEvtRecvMessage -= EvtUIRecvMessage;
            }

            if(null != MemSoldierChange)
            {
                MemSoldierChange.Destroy(EvtUIMenuClick);
                MemSoldierChange = null;
            }

            if(null != MemTeamBuff)
            {
                MemTeamBuff.Clear();
                MemTeamBuff = null;
            }

            if(null != MemBuffMyTeam)
            {
                MemBuffMyTeam.Destroy();
                MemBuffMyTeam = null;
            }

            if(null != MemBuffEnemyTeam)
            {
                MemBuffEnemyTeam.Destroy();
                MemBuffEnemyTeam = null;
            }

            if (null != MemUIWorldBoss)
            {
                MemUIWorldBoss.Destroy();
                MemUIWorldBoss = null;
            }

            if (null != MemTeamBuffRoot)
            {
                MemTeamBuffRoot = null;
            }

            MemAuto = null;
            MemPause = null;

            // Removing the handler from the static event stops this instance receiving result-row
            // selections; every Init adds it again.
            CUIBattleTurnResultMy.MemUIEvtRecvMessage -= EvtUIRecvMessage;

            // Destroying the anchors also removes every widget found under them, including the
            // world-boss, soldier-change and buff objects.
            GameObject.Destroy(MemTopLeftObj);
            GameObject.Destroy(MemTopObj);
            GameObject.Destroy(MemTopRightObj);
            GameObject.Destroy(MemBottomLeftObj);
            GameObject.Destroy(MemBottomObj);
            GameObject.Destroy(MemBottomRightObj);
            GameObject.Destroy(MemCenterObj);


            MemInit = false;
            MemWin = null;
        }

        /// <summary>
        /// Removes the slot from the turn bar the same way a death does, then empties its result
        /// row.
        /// </summary>
        public void ClearMyTeamData(ushort slot_)
        {
            MemTurnMy.DieTarget(slot_);
            MemTurnResultMy.ClearSlot(slot_);
        }

        ////////////////
        public void SetMyTeamData(int slot_, int imageNum_, ulong charid_, byte level_, eMercenartRank rank_, byte enchant_, ushort normalskillcode_)
        {
            // The same slot index and image feed both the turn-bar icon and the result row; the
            // row also gets id, level, rank, enchant and normal skill code.
            MemTurnMy.SetMyTeamInfo(slot_, imageNum_);
            MemTurnResultMy.SetMyTeamInfo(slot_, imageNum_, charid_, level_, rank_, enchant_, normalskillcode_);
        }
        /// <summary>
        /// Skill data lives only in the result rows; the turn bar is not touched.
        /// </summary>
        public void SetMyTeamSkillData(int charslot_, int skillslot_, ulong charid_, ushort skillcode_, float increaseActTime_, int imagenum_)
        {
            MemTurnResultMy.SetMyTeamSkillData(charslot_, skillslot_, charid_, skillcode_, increaseActTime_, imagenum_);
        }

        ////////////////
        public void SetEnemyTeamData(int slot_, int imageNum_, byte level_, byte enchant_)
        {
            // Enemy rows get only image, level and enchant, with no id or skill data.
            MemTurnEnemy.SetEnemyInfo(slot_, imageNum_);
            MemTurnResultEnemy.SetEnemyInfo(slot_, imageNum_, level_, enchant_);
        }
        
        //NGUI Input.
        private void EvtUIMenuClick(GameObject obj_, object data_)
        {
            // A click is refused with notice 1013 and no sound when four things hold: tutorial
            // progress is below END_VER_1_0, the TutorialWin window exists, it is active, and it
            // reports auto active. The checks are chained with && so each dictionary lookup and
            // cast runs only after the previous check succeeded.
            if(false == (eTUTORIAL.END_VER_1_0 <= CPlayerManager.GetInstance.MyPlayerData.MemTutorial) &&
                true == CNGUIMngr.GetInstance.MemGUIList.ContainsKey("TutorialWin") &&
                null != CNGUIMngr.GetInstance.MemGUIList["TutorialWin"].MemWin &&
                true == CNGUIMngr.GetInstance.MemGUIList["TutorialWin"].MemWin.activeSelf &&
                true == (CNGUIMngr.GetInstance.MemGUIList["TutorialWin"] as CGUITutorial).GetAutoActive())
            {
                CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(1013));
                return;
            }

            // Every accepted click plays the same sound before being routed.
            CSoundPlayerManager.GetInstance.OneShotPlay("ETC_0007");

            //일시 정지.
            if (MemPause.gameObject.Equals(obj_.gameObject))
            {
                // With the tutorial value NONE the pause click is ignored; otherwise DUNGEON_PAUSE
                // is raised with no data.
                if (eTUTORIAL.NONE == CPlayerManager.GetInstance.MyPlayerData.MemTutorial)
                {
                    return;
                }
                
                MemEvtRecvMessage(eEVT_BATTLE.DUNGEON_PAUSE, null, null, null);
            }
            //자동.
            else if (MemAuto.gameObject.Equals(obj_.gameObject))
            {
                // Tutorial NONE and rank battles pin the icon to 1 (on) and return before the
                // player's auto flag or any event changes; rank also shows notice 2172.
                if (eTUTORIAL.NONE == CPlayerManager.GetInstance.MyPlayerData.MemTutorial)
                {
                    MemAuto.MemIndex = 1;
                    MemAuto.sellectIconNum = 1;
                    
                    return;
                }
                else if(BattleKind.RANK == MemBattleKind)
                {
                    MemAuto.MemIndex = 1;
                    MemAuto.sellectIconNum = 1;

                    CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(2172));
                    
                    return;
                }

                // The icon's current selection sets the direction: 1 turns auto on. Events go out
                // only while MemState is START, so between BattleEnd and the next battle open only
                // the effect, notice and CPlayerManager.MemIsAuto change. Example: switching to 1
                // before BattleOpen shows the effect and sets MemIsAuto true without raising
                // UI_TURN_AUTO_ON.
                if (1 == MemAuto.sellectIconNum) //ON
                {
                    if(CBattleManager.eBattleState.START == MemState)
                        MemEvtRecvMessage(eEVT_BATTLE.UI_TURN_AUTO_ON, null, null, null);

                    OpenSkillAutoEffect(MemAuto.transform.position, 1.0f);
                    CChatManager.GetInstance.AddBattleNotice(COtherGameTextXml.GetInstance.GetGameTextData(1218));

                    CPlayerManager.GetInstance.MemIsAuto = true;
                }
                else
                {
                    if (CBattleManager.eBattleState.START == MemState)
                        MemEvtRecvMessage(eEVT_BATTLE.UI_TURN_AUTO_OFF, null, null, null);

                    CloseSkillAutoEffect();
                    CChatManager.GetInstance.AddBattleNotice(COtherGameTextXml.GetInstance.GetGameTextData(1217));

                    CPlayerManager.GetInstance.MemIsAuto = false;
                }
            }
            else if (obj_.gameObject.name.Equals("SoldierChange"))
            {
                // Check flips READY to RESERVE and back, and only a click that lands in RESERVE
                // raises MERCENARY_CHANGE_RESERVE. Example: after OpenSoldierChange the state is
                // RESERVE. A click moves it to READY with no event, and a second click returns it
                // to RESERVE and raises the event.
                if(CUISoldierChange.MERCENARY_CHANGE_STATE.MERCENARY_CHANGE_RESERVE == MemSoldierChange.Check())
                {
                    MemEvtRecvMessage(eEVT_BATTLE.MERCENARY_CHANGE_RESERVE, null, null, null);
                }
            }
        }

        public GameObject GetMySlot()
        { 
            return MemTurnResultMy.GetMySlot();
        }

        //튜토리얼 오토 보여줄 때.
        public GameObject GetAutoBtn()
        {
            return MemAuto.gameObject;
        }

        //튜토리얼 보여줄 때. 스킬
        public GameObject GetTutorial_ObjSkill()
        {
            return MemTutorial_MyTurn_Tutorial;
        }

        public GameObject GetTutorial_ObjSpecial()
        {
            return MemBattleSpecialSkill.GetTutorial_SpecialBtn();
        }

        //튜토리얼 오토 보여줄 때.
        public GameObject GetTutorial_Auto()
        {
            // Null-checked variant of GetAutoBtn; it returns null once Destroy has cleared
            // MemAuto.
            if(null != MemAuto)
            {
                return MemAuto.gameObject;
            }

            return null;
        }

        //튜토리얼 풀게이지 신호.
        public void Tutorial_GaugueFull()
        {
            MemBattleSpecialSkill.TutorialFullGaugue();
        }

        //이벤트 수신
        void EvtUIRecvMessage(eEVT_BATTLE evt_, object data1_, object data2_, object data3_)
        {
            // Handles events from the result rows and the special-skill widget; events not listed
            // are ignored. For ATTACK_SELECT, data1_ is either a normal-attack row or a skill row,
            // told apart by a type test. In both cases the tooltip opens with the skill name and
            // the description for the character's level before any usability check, so a refused
            // choice still shows its tooltip.
            switch (evt_)
            {
                //일반 스킬.
                case eEVT_BATTLE.ATTACK_SELECT:
                    CUIBattleTurnResultMyData dataPc = data1_ as CUIBattleTurnResultMyData;
                    if(null != dataPc)
                    {
                        // The character must still be found, and its normal skill must exist in
                        // the skill table; otherwise nothing is shown or forwarded.
                        CZoneBattle target = AllObjectManager.GetInstance.Find(dataPc.MemCharID) as CZoneBattle;
                        if (null == target)
                            break;
                            
                        CSkillData skill = COtherXMLParser.GetInstance.GetSkillData(dataPc.MemNormalSkillCode);
                        if (null == skill)
                            break;

                        MemBattleSkillExplain.Open(skill.MemSkillName, skill.GetSkillAccount(target.MemObjectData.GetLevel()));

                        // Freezing is checked before stun, so a character that is both gets notice
                        // 913 only; a frozen or stunned character forwards nothing.
                        if (true == target.GetBuffState(eBATTLE_BUFF.FREEZING))
                        {
                            CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(913));
                        }
                        else if (true == target.GetBuffState(eBATTLE_BUFF.STUN))
                        {
                            CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(912));
                        }
                        else
                        {
                            // A usable normal attack highlights the row at scale 1.25 and forwards
                            // the character id and skill code.
                            MemTurnResultMy.OpenSkillEffect(dataPc.GetPosition(), 1.25f);
                            MemEvtRecvMessage(eEVT_BATTLE.ATTACK_SELECT, dataPc.MemCharID, dataPc.MemNormalSkillCode, null);
                        }
                    }
                    else
                    {
                        CUIBattleTurnResultMyDataSkill dataSk = data1_ as CUIBattleTurnResultMyDataSkill;
                        if (null != dataSk)
                        {
                            CZoneBattle target = AllObjectManager.GetInstance.Find(dataSk.MemCharID) as CZoneBattle;
                            
                            CSkillData skill = COtherXMLParser.GetInstance.GetSkillData(dataSk.MemSkillCode);
                            if (null == skill)
                                break;

                            MemBattleSkillExplain.Open(skill.MemSkillName, skill.GetSkillAccount(target.MemObjectData.GetLevel()));

                            // A skill still on cooldown only shows the tooltip. Otherwise any
                            // non-empty text from CheckNotUseSkill blocks it, and that text is
                            // prefixed to notice 961. An empty result highlights the row at scale
                            // 1.1 and forwards the choice.
                            if (false == dataSk.IsCoolTimeing())
                            {
                                string text = target.CheckNotUseSkill();
                                
                                if (string.Empty != text)
                                {
                                    CChatManager.GetInstance.AddNotice(text + COtherGameTextXml.GetInstance.GetGameTextData(961));
                                }
                                else
                                {
                                    MemTurnResultMy.OpenSkillEffect(dataSk.GetPosition(), 1.1f);
                                    MemEvtRecvMessage(eEVT_BATTLE.ATTACK_SELECT, dataSk.MemCharID, dataSk.MemSkillCode, null);
                                }
                            }
                        }
                    }
                    break;

                //특수 스킬.
                case eEVT_BATTLE.ATTACK_SPECIAL_SELECT:

                    // The special-skill tooltip uses fixed game texts 1257 and 1138, and the
                    // selection is always forwarded, with no usability check here.
                    MemBattleSkillExplain.Open(COtherGameTextXml.GetInstance.GetGameTextData(1257), COtherGameTextXml.GetInstance.GetGameTextData(1138));
                    MemEvtRecvMessage(eEVT_BATTLE.ATTACK_SPECIAL_SELECT, null, null, null);
                    break;

                //스페셜 게이지를 채운다. (튜토리얼용)
                case eEVT_BATTLE.UI_FILL_SPECIAL_GAUGE:
                    // Forwarded with no data attached.
                    MemEvtRecvMessage(eEVT_BATTLE.UI_FILL_SPECIAL_GAUGE, null, null, null);
                    break;
            }
        }

        //보스등장
        //BossIntro.
        public void SetBossName(bool tf_, string bossname_)
        {
            // false moves both boss-name branches to local x 5000 instead of deactivating them.
            // true activates them again and writes bossname_ into the label. Both paths tell the
            // special-skill widget about the boss direction and update MemAlphaFlag.
            if (false == tf_)
            {
                MemAlphaFlag = false;

                MemBattleSpecialSkill.BossDirect(false);
                MemBossName.transform.localPosition = new Vector3(5000f, 0f, -50f);
                MemTop.transform.localPosition = new Vector3(5000f, 0f, -50f);
            }
            else if (true == tf_)
            {
                MemBossName.SetActive(true);
                MemTop.SetActive(true);

                MemAlphaFlag = true;

                MemBattleSpecialSkill.BossDirect(true);
                MemBossText.text = bossname_;
            }
        }

        //자기 버프 세팅.
        public void SetTeamBuff()
        {
            // Packs the active team buffs into the four icons from left to right, in a fixed
            // order: attack, defense, ExpBomb (drawn with GetSpeedBombTex) and random. Every icon
            // is first reactivated; each active buff then takes the next free slot, and all slots
            // after the last used one are hidden. Example: with only defense and random active,
            // slot 0 gets the defense texture, slot 1 the random texture, and slots 2 and 3 are
            // hidden. With nothing active, all four are hidden.
            int texNum = 483;

            for (int k = 0; k < MemTeamBuff.Count; k++)
                MemTeamBuff[k].gameObject.SetActive(true);

            if (true == CBuffManager.GetInstance.AtkBuff)
            {
                texNum = CBuffManager.GetInstance.GetAtkTex();
                MemTeamBuff[0].sellectTextureNum = texNum;

                if (true == CBuffManager.GetInstance.DefBuff)
                {
                    texNum = CBuffManager.GetInstance.GetDefTex();
                    MemTeamBuff[1].sellectTextureNum = texNum;

                    if (true == CBuffManager.GetInstance.ExpBombBuff)
                    {
                        texNum = CBuffManager.GetInstance.GetSpeedBombTex();
                        MemTeamBuff[2].sellectTextureNum = texNum;

                        if (true == CBuffManager.GetInstance.RanBuff)
                        {
                            texNum = CBuffManager.GetInstance.GetRanTex();
                            MemTeamBuff[3].sellectTextureNum = texNum;
                        }
                        else
                        {
                            MemTeamBuff[3].gameObject.SetActive(false);
                        }
                    }
                    else if (true == CBuffManager.GetInstance.RanBuff)
                    {
                        texNum = CBuffManager.GetInstance.GetRanTex();
                        MemTeamBuff[2].sellectTextureNum = texNum;

                        MemTeamBuff[3].gameObject.SetActive(false);
                    }
                    else
                    {
                        MemTeamBuff[2].gameObject.SetActive(false);
                        MemTeamBuff[3].gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (true == CBuffManager.GetInstance.ExpBombBuff)
                    {
                        texNum = CBuffManager.GetInstance.GetSpeedBombTex();
                        MemTeamBuff[1].sellectTextureNum = texNum;

                        if (true == CBuffManager.GetInstance.RanBuff)
                        {
                            texNum = CBuffManager.GetInstance.GetRanTex();
                            MemTeamBuff[2].sellectTextureNum = texNum;

                            MemTeamBuff[3].gameObject.SetActive(false);
                        }
                        else
                        {
                            MemTeamBuff[2].gameObject.SetActive(false);
                            MemTeamBuff[3].gameObject.SetActive(false);
                        }
                    }
                    else if (true == CBuffManager.GetInstance.RanBuff)
                    {
                        texNum = CBuffManager.GetInstance.GetRanTex();
                        MemTeamBuff[1].sellectTextureNum = texNum;

                        MemTeamBuff[2].gameObject.SetActive(false);
                        MemTeamBuff[3].gameObject.SetActive(false);
                    }
                    else
                    {
                        MemTeamBuff[1].gameObject.SetActive(false);
                        MemTeamBuff[2].gameObject.SetActive(false);
                        MemTeamBuff[3].gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                if (true == CBuffManager.GetInstance.DefBuff)
                {
                    texNum = CBuffManager.GetInstance.GetDefTex();
                    MemTeamBuff[0].sellectTextureNum = texNum;

                    if (true == CBuffManager.GetInstance.ExpBombBuff)
                    {
                        texNum = CBuffManager.GetInstance.GetSpeedBombTex();
                        MemTeamBuff[1].sellectTextureNum = texNum;

                        if (true == CBuffManager.GetInstance.RanBuff)
                        {
                            texNum = CBuffManager.GetInstance.GetRanTex();
                            MemTeamBuff[2].sellectTextureNum = texNum;

                            MemTeamBuff[3].gameObject.SetActive(false);
                        }
                        else
                        {
                            MemTeamBuff[2].gameObject.SetActive(false);
                            MemTeamBuff[3].gameObject.SetActive(false);
                        }
                    }
                    else if (true == CBuffManager.GetInstance.RanBuff)
                    {
                        texNum = CBuffManager.GetInstance.GetRanTex();
                        MemTeamBuff[1].sellectTextureNum = texNum;

                        MemTeamBuff[2].gameObject.SetActive(false);
                        MemTeamBuff[3].gameObject.SetActive(false);
                    }
                    else
                    {
                        MemTeamBuff[1].gameObject.SetActive(false);
                        MemTeamBuff[2].gameObject.SetActive(false);
                        MemTeamBuff[3].gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (true == CBuffManager.GetInstance.ExpBombBuff)
                    {
                        texNum = CBuffManager.GetInstance.GetSpeedBombTex();
                        MemTeamBuff[0].sellectTextureNum = texNum;

                        if (true == CBuffManager.GetInstance.RanBuff)
                        {
                            texNum = CBuffManager.GetInstance.GetRanTex();
                            MemTeamBuff[1].sellectTextureNum = texNum;

                            MemTeamBuff[2].gameObject.SetActive(false);
                            MemTeamBuff[3].gameObject.SetActive(false);
                        }
                        else
                        {
                            MemTeamBuff[1].gameObject.SetActive(false);
                            MemTeamBuff[2].gameObject.SetActive(false);
                            MemTeamBuff[3].gameObject.SetActive(false);
                        }
                    }
                    else if (true == CBuffManager.GetInstance.RanBuff)
                    {
                        texNum = CBuffManager.GetInstance.GetRanTex();
                        MemTeamBuff[0].sellectTextureNum = texNum;

                        MemTeamBuff[1].gameObject.SetActive(false);
                        MemTeamBuff[2].gameObject.SetActive(false);
                        MemTeamBuff[3].gameObject.SetActive(false);
                    }
                    else
                    {
                        MemTeamBuff[0].gameObject.SetActive(false);
                        MemTeamBuff[1].gameObject.SetActive(false);
                        MemTeamBuff[2].gameObject.SetActive(false);
                        MemTeamBuff[3].gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// SetData shows the mercenary's image, level and enchant, sets READY, and immediately
        /// calls Check, so the panel ends in RESERVE with its prompt text and effect shown.
        /// </summary>
        public void OpenSoldierChange(CFriendMercenary data_)
        {
            MemSoldierChange.SetData(data_);
        }

        public void UesdSoldierChange()
        {
            // Afterwards the state is MERCENARY_CHANGEED and the panel hidden. BattleOpen and
            // BattleRankOpen will not reopen it until Clear and SetData run again.
            MemSoldierChange.UsedMercenaryChange();
        }

        public CUISoldierChange.MERCENARY_CHANGE_STATE GetMercenaryChangeState()
        {
            return MemSoldierChange.GetMercenaryChangeState();
        }

        ///////////////
        //버프 세팅.
        public void AddBuff(eBattleTeam team_, ushort slot_, int buffid_, int buffcode_, int texnum_)
        {
            // Unlike DieTarget, only MY and ENEMY are handled; any other team value does nothing.
            // FlashBuff and DeleteBuff take the same buffid_.
            if(eBattleTeam.MY == team_)
            {
                MemBuffMyTeam.SetTexture(slot_, buffid_, texnum_);
            }
            else if(eBattleTeam.ENEMY == team_)
            {
                MemBuffEnemyTeam.SetTexture(slot_, buffid_, texnum_);
            }
        }

        //버프 점멸.
        public void FlashBuff(eBattleTeam team_, int id_, int buffid_)
        {
            // Routed by team like AddBuff; other team values are ignored.
            if (eBattleTeam.MY == team_)
            {
                MemBuffMyTeam.FlashTexture(id_, buffid_);
            }
            else if (eBattleTeam.ENEMY == team_)
            {
                MemBuffEnemyTeam.FlashTexture(id_, buffid_);
            }
        }

        //버프 테그 온오프.
        public void DeleteBuff(eBattleTeam team_, ushort slot_, int buffid_, int buffcode_)
        {
            // Routed the same way; EndTexture receives the slot and buff id.
            if (eBattleTeam.MY == team_)
            {
                MemBuffMyTeam.EndTexture(slot_, buffid_);
            }
            else if (eBattleTeam.ENEMY == team_)
            {
                MemBuffEnemyTeam.EndTexture(slot_, buffid_);
            }
        }

        //버프 테그 제거.
        public void ClearTexture(int id_, int type_)
        {
            // type_ 0 is the player's team and 1 the enemy's; any other value does nothing.
            if (0 == type_)
            {
                MemBuffMyTeam.ClearTexture(id_);
            }
            else if (1 == type_)
            {
                MemBuffEnemyTeam.ClearTexture(id_);
            }
        }

        //버프 테그 모두 제거.
        public void ClearAllTexture(int type_)
        {
            // Same 0/1 convention as ClearTexture; every Initailize* method except InitailizeRank,
            // and BattleEnd, call it for both teams.
            if (0 == type_)
            {
                MemBuffMyTeam.AllClearTexture();
            }
            else if (1 == type_)
            {
                MemBuffEnemyTeam.AllClearTexture();
            }
        }

        /// <summary>
        /// Creates the auto-battle effect once. It returns early, leaving MemSkillAutoEffect null,
        /// if the prefab cannot be loaded or UI camera 2 is missing. When the effect already
        /// exists, later calls only repeat the lookups. The effect is parented under that camera's
        /// Anchor-Center, scaled, placed at the auto button's local position shifted by (641, 361),
        /// and hidden.
        /// </summary>
        public void CreateSkillAutoEffect(Transform autoobj_)
        {
            Object Effect = Resources.Load("Effect/00.Prefabs_all/05. UI_New/hfx-ui-autobattle01") as Object;

            if (null == Effect)
                return;

            Camera cam = CNGUIMngr.GetInstance.GetUICamera(2); ;
            if (cam == null)
                return;

            Transform EffectTransform = cam.transform.FindChild("Anchor-Center");

            if (null == MemSkillAutoEffect)
            {
                MemSkillAutoEffect = (GameObject.Instantiate(Effect) as GameObject);
                if (null == MemSkillAutoEffect)
                    return;

                MemStartScaleAutoEffect = MemSkillAutoEffect.transform.localScale;
                // Scale example: a prefab scale of (1, 1, 1) with a resolution ratio of 1 becomes
                // (7.5, 7.5, 1); z keeps the prefab value.
                MemStartScaleAutoEffect.Set(MemStartScaleAutoEffect.x * 7.5f * cResolution.GetInstance.GetComputRadio(), MemStartScaleAutoEffect.y * 7.5f * cResolution.GetInstance.GetComputRadio(), MemStartScaleAutoEffect.z);

                // Parenting comes before setting localScale and localPosition so that both are
                // taken relative to Anchor-Center.
                MemSkillAutoEffect.transform.parent = EffectTransform;
                MemSkillAutoEffect.transform.localScale = MemStartScaleAutoEffect;

                Vector3 eft_pos = autoobj_.localPosition;
                // Example: a button at local (-600, -320, 0) puts the effect at (41, 41, 0).
                eft_pos.Set(eft_pos.x + 641f, eft_pos.y + 361f, eft_pos.z);
                MemSkillAutoEffect.transform.localPosition = eft_pos;

                MemSkillAutoEffect.SetActive(false);
            }
        }

        /// <summary>
        /// Requires the effect from CreateSkillAutoEffect.
        /// </summary>
        public void CloseSkillAutoEffect()
        {
            MemSkillAutoEffect.SetActive(false);
        }

        /// <summary>
        /// Shows the effect and restarts the first Animation found in it or its children.
        /// </summary>
        public void OpenSkillAutoEffect(Vector3 pos_, float scale_)
        {
            MemSkillAutoEffect.SetActive(true);
            MemSkillAutoEffect.GetComponentInChildren<Animation>().Play();
        }

        /// <summary>
        /// true remembers the effect's current local position and parks it at MemHidePos; false
        /// moves it back to the remembered spot. Calls should pair true then false: two trues in a
        /// row save the hidden position and lose the original.
        /// </summary>
        public void EffectOff(bool tf_)
        {
            if(false == tf_)
            {
                MemSkillAutoEffect.transform.localPosition = MemSkillAutoEffectPos;
            }
            else if(true == tf_)
            {
                MemSkillAutoEffectPos = MemSkillAutoEffect.transform.localPosition;
                MemSkillAutoEffect.transform.localPosition = MemHidePos;
            }
        }

        //보스연출 처리.
        public void BossDirect(eBattleUiHide state_)
        {
            // START hides the nickname camera, shows the boss name from MemBoss, and leaves only
            // the top and bottom anchors visible. END hides the boss name and those two anchors
            // and shows the other five. SHOW changes nothing. MemBoss must be set before START.
            switch(state_)
            {
                //시작.
                case eBattleUiHide.START:
                    {

                        CNickNameManager.GetInstance.GetCamera().SetActive(false);

                        SetBossName(true, MemBoss);

                        MemTopObj.gameObject.SetActive(true);
                        MemBottomObj.gameObject.SetActive(true);
                        MemTopLeftObj.gameObject.SetActive(false);
                        MemTopRightObj.gameObject.SetActive(false);
                        MemBottomLeftObj.gameObject.SetActive(false);
                        MemBottomRightObj.gameObject.SetActive(false);
                        MemCenterObj.gameObject.SetActive(false);

                        break;
                    }
                //연출중.
                case eBattleUiHide.SHOW:
                    {
                        break;
                    }
                //종료.
                case eBattleUiHide.END:
                    {
                        SetBossName(false, MemBoss);

                        MemTopObj.gameObject.SetActive(false);
                        MemBottomObj.gameObject.SetActive(false);
                        MemTopLeftObj.gameObject.SetActive(true);
                        MemTopRightObj.gameObject.SetActive(true);
                        MemBottomLeftObj.gameObject.SetActive(true);
                        MemBottomRightObj.gameObject.SetActive(true);
                        MemCenterObj.gameObject.SetActive(true);

                        break;
                    }
            }
        }

        //월드보스.

        public void SetUIDamageWorldBossHP(float hp)
        {
            // Both overloads go straight to the boss HP bar; the second also passes a new maximum.
            MemUIWorldBoss.SetUIDamageWorldBossHP(hp);
        }

        public void SetUIDamageWorldBossHP(float hp, float maxhp_)
        {
            MemUIWorldBoss.SetUIDamageWorldBossHP(hp, maxhp_);
        }

        //내 랭킹 보여줌.
       
        public void SetMyRankWorldBoss(int damage_)
        {
            MemUIWorldBoss.SetRankMyData(damage_);
        }

        /// <summary>
        /// The player count label is updated before the rank rows are filled.
        /// </summary>
        public void SetRankListWorldBoss(byte count_, List<stDamageInfo> ranklist_)
        {
            MemUIWorldBoss.SetPlayetCount(count_);
            MemUIWorldBoss.SetRankListData(ranklist_);
        }

        ///////////////

        //새로들어오는.멤버에게 배틀 Off를 하지 않도록.
        public void OpenTurnMemberIcon(eBattleTeam team_, int slot_)
        {
            // Reactivates a slot's icon on the chosen side's turn bar; other team values do
            // nothing.
            switch (team_)
            {
                case eBattleTeam.MY:
                    {
                        MemTurnMy.OpenMembaerIcon(slot_);
                        break;
                    }
                case eBattleTeam.ENEMY:
                    {
                        MemTurnEnemy.OpenMembaerIcon(slot_);
                        break;
                    }
            }
        }

        //배틀중 누군가 Turn이 끝날때 UI를 열어준다.
        public void TurnResultOnChar(eBattleTeam team_, int slot_)
        {
            // The enemy side uses TurnOn where the player side uses TurnOnChar.
            switch (team_)
            {
                case eBattleTeam.MY:
                    {
                        MemTurnResultMy.TurnOnChar(slot_);
                        break;
                    }
                case eBattleTeam.ENEMY:
                    {
                        MemTurnResultEnemy.TurnOn(slot_);
                        break;
                    }
            }
        }

        //자동.
        public void AutoTurnResultOnChar(int slot_)
        {
            // Player-only auto variant, the same call MercenaryChange makes when auto is on.
            MemTurnResultMy.AutoTurnOnChar(slot_);
        }

        //배틀중 누군가 Turn이 끝날때 UI를 열어준다.
        public void TurnResultOnSkillList(eBattleTeam team_, int slot_)
        {
            // Only the player has a skill list; ENEMY is accepted and ignored.
            switch (team_)
            {
                case eBattleTeam.MY:
                    {
                        MemTurnResultMy.TurnOnSkillList(slot_);
                        break;
                    }
                case eBattleTeam.ENEMY:
                    {
                        break;
                    }
            }
        }

        //특정 슬롯의 Turn이 끝날때 UI를 원래대로 돌려놓는다.
        public void TurnResultOff(eBattleTeam team_, ushort slot_)
        {
            // Every non-ENEMY team is treated as the player's. The slot's turn bar restarts
            // through Strat before its result row is turned off.
            if(eBattleTeam.ENEMY == team_)
            {
                MemTurnEnemy.Strat(slot_);
                MemTurnResultEnemy.TurnOff(slot_);
            }
            else
            {
                MemTurnMy.Strat(slot_);

                 MemTurnResultMy.TurnOff(slot_);
            }
        }

        //Turn이 끝났을 때 스킬리스트를 닫는다.
        public void SkillListOff(ushort slot_)
        {
            MemTurnResultMy.CloseSkillList(slot_);
        }

        public void ChangeToAuto()
        {
            MemTurnResultMy.ChangeToAuto();
        }

        public void SetUITurnPositonX(eBattleTeam test_, int slot_, float currPosX_)
        {
            // Any non-MY value goes to the enemy bar.
            if(eBattleTeam.MY == test_)
            {
                MemTurnMy.SetUITurnPositonX(slot_, currPosX_);
            }
            else
            {
                MemTurnEnemy.SetUITurnPositonX(slot_, currPosX_);
            }
        }

        public void StartAniTurnEnding(eBattleTeam team_, ushort slot_)
        {
            // Starts the turn-ending animation on the chosen side's bar; other team values do
            // nothing.
            switch (team_)
            {
                case eBattleTeam.MY:
                    {
                        MemTurnMy.StartAniTurnEnding(slot_);
                        break;
                    }
                case eBattleTeam.ENEMY:
                    {
                        MemTurnEnemy.StartAniTurnEnding(slot_);
                        break;
                    }
            }
        }

        public void SetDungeonName(string text_)
        {
            // The text may contain NGUI colour tags; the two-argument overload builds them.
            MemDungeonName.text = text_;
        }

        public void SetDungeonName(string text01_, string text02_)
        { 
            // Example: ("Forest", "1-3") gives "[FF611C]Forest   [D0B1BD]1-3": two parts in
            // different colours, separated by three spaces.
            MemDungeonName.text = "[FF611C]" + text01_ + "   [D0B1BD]" + text02_;
        }

        //월드보스 뷰.
        enum eANCHOR_KIND
        {
            /// <summary>
            /// Only TOP_LEFT and TOP_RIGHT do any work in CUIWorldBossInfo.Init; the other values
            /// pass through without effect.
            /// </summary>
            BOTTOM, 
            BOTTOM_LEFT, 
            BOTTOM_RIGHT,
            CENTER,
            TOP,
            TOP_LEFT,
            TOP_RIGHT,
        }
        /// <summary>
        /// Holds two panels: the top-left one with the boss image, HP bar, level and name, and the
        /// top-right one with the player count, the player's own rank row and the top-rank list.
        /// Each is bound by a separate Init call, and Open, Close and Destroy work on both
        /// together.
        /// </summary>
        class CUIWorldBossInfo
        {
            /// <summary>
            /// Three backgrounds under "playercount" (bg1, bg2, bg4), shown and hidden together
            /// with the rank list.
            /// </summary>
            private GameObject[] WorldBossBg = new GameObject[3];

            //월드보스.
            GameObject MemRoot;
            UITexture MemImage;
            CHpBarObject02 MemHp;
            UILabel MemNameText;
            UILabel MemLevelText;
  
            //랭킹리스트.
            GameObject MemRootTopRight;
            UILabel MemPlayerCount;
            CRankInfo MemMyRank;
            GameObject MemRootRankList;
            /// <summary>
            /// Rank rows ordered by rank, so index 0 is rank 1; InitTopRight builds this order
            /// whatever the child order.
            /// </summary>
            ArrayList MemRankList; //CRankInfo

            /// <summary>
            /// Only the rank list is allocated here; everything else waits for Init.
            /// </summary>
            public CUIWorldBossInfo()
            {
                MemRankList = new ArrayList();
            }

            /// <summary>
            /// TOP_LEFT binds the boss image, HP bar, level and name by child name and hides the
            /// root until Open; TOP_RIGHT delegates to InitTopRight.
            /// </summary>
            public void Init(Transform root_, eANCHOR_KIND anchorkind_)
            {
                switch (anchorkind_)
                {
                    case eANCHOR_KIND.BOTTOM:
                        break;
                    case eANCHOR_KIND.BOTTOM_LEFT:
                        break;
                    case eANCHOR_KIND.BOTTOM_RIGHT:
                        break;
                    case eANCHOR_KIND.CENTER:
                        break;
                    case eANCHOR_KIND.TOP:
                        break;

                    case eANCHOR_KIND.TOP_LEFT:
                        {
                            for (int i = 0; i < root_.childCount; i++)
                            {
                                Transform child = root_.GetChild(i);

                                switch (child.name)
                                {
                                    case "b_Tex":
                                        MemImage = child.GetComponent<UITexture>();
                                        break;
                                    case "BossHp":
                                        MemHp = new CHpBarObject02(child.gameObject);
                                        break;
                                    case "level":
                                        MemLevelText = child.GetComponent<UILabel>();
                                        break;
                                    case "name":
                                        MemNameText = child.GetComponent<UILabel>();
                                        break;
                                }
                            }

                            MemRoot = root_.gameObject;
                            MemRoot.SetActive(false);
                            break;
                        }
                    case eANCHOR_KIND.TOP_RIGHT:
                        InitTopRight(root_);
                        break;
                }
            }

            /// <summary>
            /// Binds the top-right panel. "playercount" provides the count label, the three
            /// backgrounds and the click that toggles the rank list. "playerinfo" provides the
            /// player's own row from "myplayer" and one row per "topplayer" child, and becomes the
            /// toggled rank-list root.
            /// </summary>
            public void InitTopRight(Transform root_)
            {
                MemRootTopRight = root_.gameObject;

                for (int i = 0; i < root_.childCount; i++)
                {
                    Transform child = root_.GetChild(i);

                    switch (child.name)
                    {
                        case "playercount":
                            {
                                MemPlayerCount = child.FindChild("Label").GetComponent<UILabel>();

                                WorldBossBg[0] = child.FindChild("bg1").gameObject;
                                WorldBossBg[1] = child.FindChild("bg2").gameObject;
                                WorldBossBg[2] = child.FindChild("bg4").gameObject;

                                UIEventListener.Get(child.gameObject).onClick = EvtRankListOnOff;
                                break;
                            }
                        case "playerinfo":
                            {
                                for (int k = 0; k < child.childCount; k++)
                                {
                                    Transform child_k = child.GetChild(k);

                                    switch (child_k.name)
                                    {
                                        case "myplayer":
                                            {
                                                MemMyRank = new CRankInfo(child_k);
                                                break;
                                            }
                                        case "topplayer":
                                            {
                                                for (int j = 0; j < child_k.childCount; j++)
                                                {
                                                    Transform child_k_k = child_k.GetChild(j);

                                                    int rank = 0;

                                                    // The child's name goes to CPaserEX.StringToInt with
                                                    // the prefix "player", which fills rank.
                                                    CPaserEX.StringToInt(child_k_k.name, "player", ref rank);

                                                    // Appends when the rank lies past the end, else
                                                    // inserts before the current occupant, so rows end
                                                    // up sorted by rank. Example: children player3,
                                                    // player1, player2 give [3], then [1,3], then
                                                    // [1,2,3].
                                                    if (MemRankList.Count < rank) 
                                                    {
                                                        MemRankList.Add(new CRankInfo(child_k_k));
                                                    }
                                                    else
                                                    {
                                                        MemRankList.Insert(rank - 1, new CRankInfo(child_k_k));
                                                    }
                                                }

                                                break;
                                            }
                                    }
                                }

                                MemRootRankList = child.gameObject;

                                break;
                            }
                    }
                }
            }

            /// <summary>
            /// Ignored until InitTopRight has found the rank list.
            /// </summary>
            void EvtRankListOnOff(GameObject obj_, object data_)
            {
                if (null == MemRootRankList)
                {
                    return;
                }

                // The backgrounds are set to the list's new state before the list flips, so both
                // always end in the same state.
                WorldBossBg[0].SetActive(!MemRootRankList.activeSelf);
                WorldBossBg[1].SetActive(!MemRootRankList.activeSelf);
                WorldBossBg[2].SetActive(!MemRootRankList.activeSelf);

                MemRootRankList.SetActive(!MemRootRankList.activeSelf);
            }

            /// <summary>
            /// Only the HP bar animates per frame.
            /// </summary>
            public void Update()
            {
                if (null != MemHp) MemHp.Update();
            }

            /// <summary>
            /// Requires both Init calls. The level label reads "LV." followed by the number, e.g.
            /// "LV.30".
            /// </summary>
            public void Open(float hp, float maxhp, string bossname_, int bosslevel_, int imgNum_)
            {
                MemRoot.SetActive(true);
                MemHp.StartGague(hp, maxhp);
                MemImage.sellectTextureNum = imgNum_;
                MemLevelText.text = "LV."+bosslevel_;
                MemNameText.text = bossname_;

                MemRootTopRight.SetActive(true);
            }

            public void Close()
            {
                MemRoot.SetActive(false);
                MemRootTopRight.SetActive(false);
            }

            /// <summary>
            /// Only the HP bar and the rank rows get their own Destroy. The rest are references to
            /// objects under the battle anchors; they are dropped here and destroyed with those
            /// anchors.
            /// </summary>
            public void Destroy()
            {
                if (null != MemHp)
                {
                    MemHp.Destroy();
                    MemHp = null;
                }

                if(null != MemImage)
                {
                    MemImage = null;
                }

                if(null != MemNameText)
                {
                    MemNameText = null;
                }

                if(null != MemLevelText)
                {
                    MemLevelText = null;
                }

                if(null != MemRoot)
                {
                    MemRoot = null;
                }
                
                if (null != MemRootTopRight)
                {
                    MemRootTopRight = null;
                }

                if(null != MemPlayerCount)
                {
                    MemPlayerCount = null;
                }

                if (null != MemMyRank)
                {
                    MemMyRank = null;
                }

                if(null != MemRankList)
                {
                    foreach(CRankInfo child in MemRankList)
                    {
                        child.Destroy();
                    }

                    MemRankList.Clear();
                    MemRankList = null;
                }
            }

            //월드보스 데미지 처리.
            public void SetUIDamageWorldBossHP(float hp)
            {
                MemHp.SetValueForFill(hp);
            }

            public void SetUIDamageWorldBossHP(float hp, float maxhp_)
            {
                MemHp.SetValueForFill(hp, maxhp_);
            }

            public void SetPlayetCount(byte count_)
            {
                // Game text 1362 followed by the count, e.g. that text then "12".
                MemPlayerCount.text = COtherGameTextXml.GetInstance.GetGameTextData(1362) + count_.ToString();
            }

            public void SetRankMyData(int damage_)
            {
                MemMyRank.Open(damage_);
            }

            /// <summary>
            /// Row i shows rank i + 1 from entry i, and rows beyond the data are hidden. Example:
            /// five rows and three entries show ranks 1 to 3 and hide rows 4 and 5. Entries beyond
            /// the row count are not shown.
            /// </summary>
            public void SetRankListData(List<stDamageInfo> rankdata_)
            {
                for (int i = 0; i < MemRankList.Count; ++i)
                {
                    CRankInfo rank = MemRankList[i] as CRankInfo;
                    if (null == rank)
                        continue;

                    if (rankdata_.Count <= i)
                    {
                        rank.Close();
                    }
                    else
                    {
                        rank.Open(i+1, rankdata_[i]);
                    }
                }
            }

            //////////////////////////////////////////////////
            private class CRankInfo
            {
                /// <summary>
                /// One rank row: a root plus rank, level, name and damage labels bound by child
                /// name.
                /// </summary>
                GameObject MemRoot;

                UILabel MemRank;
                UILabel MemLeval;
                UILabel MemName;
                UILabel MemDamage;

                /// <summary>
                /// The rank label starts with game text 2048, and the row is hidden until Open.
                /// </summary>
                public CRankInfo(Transform root_)
                {
                    for (int i = 0; i < root_.childCount; i++)
                    {
                        Transform child = root_.GetChild(i);

                        switch (child.name)
                        {
                            case "damage":
                                MemDamage = child.GetComponent<UILabel>();
                                break;
                            case "level":
                                MemLeval = child.GetComponent<UILabel>();
                                break;
                            case "name":
                                MemName = child.GetComponent<UILabel>();
                                break;
                            case "rank":
                                MemRank = child.GetComponent<UILabel>();
                                MemRank.text = COtherGameTextXml.GetInstance.GetGameTextData(2048);
                                break;
                        }
                    }

                    MemRoot = root_.gameObject;
                    MemRoot.SetActive(false);
                }

                public void Destroy()
                {
                    MemRank = null;
                    MemLeval = null;
                    MemName = null;
                    MemDamage = null;
                    MemRoot = null;
                }

                /// <summary>
                /// Fills the player's own row from local player data. Names longer than four
                /// characters are cut to four plus "...", e.g. "Warrior" becomes "Warr...". The
                /// percentage is damage times 100 divided by the current room boss's max HP, and
                /// damage of 0 or less shows "0". Example: 2500 damage against 10000 max HP shows
                /// "2500(25%)".
                /// </summary>
                public void Open(int damage_)
                {
                    MemRoot.SetActive(true);
                    MemLeval.text = "Lv." + CPlayerManager.GetInstance.MyPlayerData.GetLevel();

                    string NickText = CPlayerManager.GetInstance.MyPlayerData.MemNickName.ToString();

                    if (NickText.Length > 4)
                    {
                        string NewText = NickText.Substring(0, 4);
                        NewText += "...";
                        NickText = NewText;
                    }

                    MemName.text = NickText;

                    string percent = (damage_ <= 0) ? "0" :
                        (damage_ * 100 / CWorldBossManager.GetInstance.GetBossMaxHp(CWorldBossManager.GetInstance.MemNowRoom.bosstype, CWorldBossManager.GetInstance.MemNowRoom.level)).ToString();

                    MemDamage.text = damage_.ToString() + "(" + percent + "%)";
                }

                /// <summary>
                /// With the current language "KO", game text 1776 follows the rank number; other
                /// languages use a period, e.g. "3.". When the entry's charpk equals the local
                /// player's pk, the level comes from local player data instead of the entry. Name
                /// and percentage follow the same rules as the other Open.
                /// </summary>
                public void Open(int rank, stDamageInfo data_)
                {
                    MemRoot.SetActive(true);
                    if ("KO" == COtherGameTextXml.GetInstance.MemCurrentLanguage)
                    {
                        MemRank.text = rank.ToString() + COtherGameTextXml.GetInstance.GetGameTextData(1776);
                    }
                    else
                    {
                        MemRank.text = rank.ToString() + ".";
                    }

                    if (data_.charpk == CWorldBossManager.GetInstance.MemMyPk)
                    {
                        MemLeval.text = "Lv." + CPlayerManager.GetInstance.MyPlayerData.GetLevel().ToString();
                    }
                    else
                    {
                        MemLeval.text = "Lv." + data_.level.ToString();
                    }
                    
                    string nickText = data_.nick.ToString();

                    if (nickText.Length > 4)
                    {
                        string newText = nickText.Substring(0, 4);
                        newText += "...";
                        nickText = newText;
                    }
                    
                    MemName.text = nickText;

                    string percent = (data_.damage <= 0) ? "0" :
                        (data_.damage * 100 / CWorldBossManager.GetInstance.GetBossMaxHp(CWorldBossManager.GetInstance.MemNowRoom.bosstype, CWorldBossManager.GetInstance.MemNowRoom.level)).ToString();

                    MemDamage.text = data_.damage.ToString() + "(" + percent + "%)";
                }

                public void Close()
                {
                    MemRoot.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Controls the panel that offers swapping in a rental friend mercenary. The state starts
        /// at NONE and becomes READY in SetData. Check then toggles between READY and RESERVE,
        /// showing or hiding the prompt text and effect and starting a flash. UsedMercenaryChange
        /// ends in MERCENARY_CHANGEED, and Clear returns to NONE.
        /// </summary>
        public class CUISoldierChange
        {
            public enum MERCENARY_CHANGE_STATE
            {
                NONE = 0,
                MERCENARY_CHANGE_READY = 1,
                MERCENARY_CHANGE_RESERVE = 2,
                MERCENARY_CHANGEED = 3,
            } 

            /// <summary>
            /// Flash timing in seconds: alpha climbs until 0.3, fades between 0.3 and 0.5, and the
            /// flash hides at 0.5.
            /// </summary>
            const float MEF_FLASH_ALPHA_TIME = 0.5f;
            const float MEF_FLASH_ALPHA_TIME_END = 0.3f;

            GameObject MemRoot;

            UITexture MemImage;
            UILabel MemLevel;
            UILabel MemEnchant;
            UISprite MemFlash;
            UILabel MemText;
            GameObject MemEftobj;
            GameObject MemEftPosition;

            /// <summary>
            /// Seconds since the current flash started; it resets to zero only when a flash
            /// finishes.
            /// </summary>
            float MemFlashTime = 0.0f;

            MERCENARY_CHANGE_STATE MemSoldierChangeState = MERCENARY_CHANGE_STATE.NONE;
            
            public CUISoldierChange()
            {
                MemRoot = null;
                MemFlash = null;
                MemImage = null;
                MemText = null;
                MemLevel = null;
                MemEnchant = null;
                MemEftPosition = null;
            }

            /// <summary>
            /// The panel starts hidden and is shown only when a rental friend mercenary exists.
            /// Only then, or later in SetData, is the ready effect created under EftPosition, at 9 × the resolution ratio
            /// and zero offset.
            /// </summary>
            public void Init(Transform root_)
            {
                // Children are bound by name. "text" gets game text 2063 and starts hidden;
                // "ftext" gets text 2064 and is not kept.
                for (int i = 0; i < root_.childCount; i++)
                {
                    Transform child = root_.GetChild(i);

                    switch (child.name)
                    {
                        case "b_Tex":
                            MemImage = child.GetComponent<UITexture>();
                            break;
                        case "Flash":
                            MemFlash = child.GetComponent<UISprite>();
                            break;
                        case "text":
                            MemText = child.GetComponent<UILabel>();
                            MemText.text = COtherGameTextXml.GetInstance.GetGameTextData(2063);
                            MemText.gameObject.SetActive(false);
                            break;
                        case "enchant":
                            MemEnchant = child.GetComponent<UILabel>();
                            break;
                        case "level":
                            MemLevel = child.GetComponent<UILabel>();
                            break;
                        case "EftPosition":
                            MemEftPosition = child.gameObject;
                            break;
                        case "ftext":
                            {
                                UILabel text = child.GetComponent<UILabel>();
                                text.text = COtherGameTextXml.GetInstance.GetGameTextData(2064);
                                break;
                            }
                    }
                }

                MemRoot = root_.gameObject;

                MemRoot.SetActive(false);

                if (null != SoldierBaseData.GetInstance.GetRentalFriendMercenary())
                {
                    MemRoot.SetActive(true);

                    CreateEftobj();
                }
            }

            /// <summary>
            /// CUIBattle passes its EvtUIMenuClick here, and Destroy must receive the same delegate
            /// to remove it.
            /// </summary>
            public void InitData(UIEventListener.VoidDelegate fuc_)
            {
                UIEventListener.Get(MemRoot).onClick = fuc_;
            }

            /// <summary>
            /// Runs only while the flash is active. With 0.1 s frames, alpha goes to about 0.2, 0.4
            /// and 0.6 as time reaches 0.3, then about 0.5 and 0 as it reaches 0.4 and 0.5. On the
            /// next frame at 0.5 or later the flash hides and the timer resets.
            /// </summary>
            public void Update()
            {
                if(true == MemFlash.gameObject.activeSelf)
                {
                    if(MEF_FLASH_ALPHA_TIME <= MemFlashTime)
                    {
                        MemFlash.gameObject.SetActive(false);
                        MemFlashTime = 0.0f;
                        SetFlashAlpha(0.0f);
                    }
                    else if(MEF_FLASH_ALPHA_TIME_END <= MemFlashTime && MemFlashTime < MEF_FLASH_ALPHA_TIME)
                    {
                        MemFlashTime += Time.deltaTime;
                        SetFlashAlpha(1f - ((MemFlashTime - MEF_FLASH_ALPHA_TIME_END)/(MEF_FLASH_ALPHA_TIME - MEF_FLASH_ALPHA_TIME_END)));
                    }
                    else
                    {
                        MemFlashTime += Time.deltaTime;
                        SetFlashAlpha(MemFlashTime / MEF_FLASH_ALPHA_TIME);
                    }
                }
            }

            /// <summary>
            /// Changes only the alpha, keeping the sprite's colour.
            /// </summary>
            void SetFlashAlpha(float alpha_)
            {
                MemFlash.color = new Color(MemFlash.color.r, MemFlash.color.g, MemFlash.color.b, alpha_);
            }

            /// <summary>
            /// Shows the mercenary's texture and its level as "Lv." plus the number. The enchant
            /// label is "+" plus the value only when non-zero: enchant 3 gives "+3", and 0 gives an
            /// empty label. The state becomes READY, and Check immediately turns it into RESERVE.
            /// </summary>
            public void SetData(CFriendMercenary data_)
            {
                MemImage.sellectTextureNum = (int)data_.MemMercenary.MemTextureNumber;

                MemLevel.text = "Lv." + data_.MemLevel;

                if (0 != data_.MemEnchant)
                {
                    MemEnchant.text = "+" + data_.MemEnchant;
                }
                else
                {
                    MemEnchant.text = "";
                }

                MemSoldierChangeState = MERCENARY_CHANGE_STATE.MERCENARY_CHANGE_READY;

                CreateEftobj();

                Check();
            }

            /// <summary>
            /// Creates the ready effect once under EftPosition, and later calls return at once. If
            /// the prefab is missing the effect stays null, but Check needs it.
            /// </summary>
            private void CreateEftobj()
            {
                if (null != MemEftobj)
                    return;

                Object Effect = Resources.Load("Effect/00.Prefabs_all/05. UI_New/hfx-ui-skill-ready01") as Object;

                if (null != Effect)
                {
                    MemEftobj = GameObject.Instantiate(Effect) as GameObject;
                    MemEftobj.transform.parent = MemEftPosition.transform;
                    MemEftobj.transform.localScale = new Vector3(9f * cResolution.GetInstance.GetComputRadio(), 9f * cResolution.GetInstance.GetComputRadio(), MemEftobj.transform.localScale.z);
                    MemEftobj.transform.localPosition = Vector3.zero;
                }
            }

            public MERCENARY_CHANGE_STATE GetMercenaryChangeState()
            {
                return MemSoldierChangeState;
            }

            /// <summary>
            /// Visibility follows whether a rental friend mercenary exists, whatever the state; the
            /// flash is always hidden.
            /// </summary>
            public void Open()
            {
                if (null != SoldierBaseData.GetInstance.GetRentalFriendMercenary())
                {
                    MemRoot.SetActive(true);
                }
                else
                {
                    MemRoot.SetActive(false);
                }

                MemFlash.gameObject.SetActive(false);
            }

            public void UsedMercenaryChange()
            {
                MemRoot.SetActive(false);
                MemSoldierChangeState = MERCENARY_CHANGE_STATE.MERCENARY_CHANGEED;
            }

            public void Close()
            {
                MemRoot.SetActive(false);
            }

            /// <summary>
            /// Only the state resets; the panel, text and effect keep their visibility.
            /// </summary>
            public void Clear()
            {
                MemSoldierChangeState = MERCENARY_CHANGE_STATE.NONE;
            }

            /// <summary>
            /// Removes the click handler and destroys the effect this class created; the panel
            /// itself is destroyed with the battle anchors.
            /// </summary>
            public void Destroy(UIEventListener.VoidDelegate fuc_)
            {
                if(null != MemRoot)
                {
                    UIEventListener.Get(MemRoot).onClick -= fuc_;
                    MemRoot = null;
                }

                if(null != MemEftobj)
                {
                    GameObject.Destroy(MemEftobj);
                    MemEftobj = null;
                }

                MemFlash = null;
                MemImage = null;
                MemText = null;
            }

            /// <summary>
            /// READY shows the prompt text and effect and becomes RESERVE; RESERVE hides them and
            /// becomes READY. Both activate the flash. NONE and MERCENARY_CHANGEED are returned
            /// unchanged and nothing is shown.
            /// </summary>
            public MERCENARY_CHANGE_STATE Check()
            {
                switch (MemSoldierChangeState)
                {
                    case MERCENARY_CHANGE_STATE.MERCENARY_CHANGE_READY:
                        {
                            MemText.gameObject.SetActive(true);
                            MemEftobj.SetActive(true);

                            MemSoldierChangeState = MERCENARY_CHANGE_STATE.MERCENARY_CHANGE_RESERVE;

                            MemFlash.gameObject.SetActive(true);
                            break;
                        }
                    case MERCENARY_CHANGE_STATE.MERCENARY_CHANGE_RESERVE:
                        {
                            MemText.gameObject.SetActive(false);
                            MemEftobj.SetActive(false);

                            MemSoldierChangeState = MERCENARY_CHANGE_STATE.MERCENARY_CHANGE_READY;

                            MemFlash.gameObject.SetActive(true);
                            break;
                        }
                }

                return MemSoldierChangeState;
            }

            private class CUIWorldBossRank
            {
                public CUIWorldBossRank()
                {
                }
            }
        }
    }
}
