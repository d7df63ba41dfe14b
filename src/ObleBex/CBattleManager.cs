/*
 * Runs one turn-based battle wave. It builds enemy objects from setting data and queues a chain of
 * staged steps: spawning, camera and boss cinematics, UI wiring, passive buffs, then the start.
 * After that it fills action-time gauges that hand each turn either to the UI or to an automatic
 * attack. Battle objects, UI widgets, the turn manager and the buff manager report back through
 * static events that all land in EvtRecvMessage, which tracks targeting counters, the
 * special-skill flow, deaths, mercenary swaps and the win or lose outcome. Step methods return
 * true when finished and false to be polled again, as the timed steps show. Initialize must run
 * before Start, Update runs each frame, and Release drops the static event handlers at teardown.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

namespace ObleBex{
/// <summary>
/// Holds the per-battle state that the steps share: the queued step list, the turn manager, the
/// enemy roster, team groupings, the special-skill attacker count, the passive popup timer and the
/// mercenary swap stage machine. Subclasses can override Start, PassiveBuff, ProgressStart,
/// UpdateActionTurnTime and the special-skill hooks, and EvtRecvMessage checks for CBattleWorldBoss
/// and CBattleRankManager to change how attacks run.
/// </summary>
public class CBattleManager {
	#region MANAGER CLASS

	#endregion
	#region MEMBER VARIABLES

	/// <summary>
	/// READY is set while the opening steps play and START once ProgressStart runs. END stops the
	/// step list, turn manager and gauges in Update. NONE makes Update return at once.
	/// </summary>
	public enum eBattleState { NONE, READY, START, ENDING, END }

	/// <summary>
	/// Matches EvtRecvMessage: an event id plus three untyped payloads whose meaning depends on the
	/// event.
	/// </summary>
	public delegate void FucEvtRecvMessage(eEVT_BATTLE evt_, object data0_, object data1_, object data2_);

	public eBattleState MemState;

	protected CUIBattle MemBattleUI;
	protected CUIBattleRevivalWin MemRevivalWin;
	protected CUIBattleStartEffect MemUIStartEffect;
	/// <summary>
	/// Queue of step callbacks. Start, death handling, mercenary swaps and EndBattle append to it,
	/// and Update advances it each frame through ActionMain.
	/// </summary>
	protected CFucActionList MemFucActionList;
	protected CFrameBase.FucUpdateEvent MemFucUpdateEvent;

	protected CBattleTurnManager MemBattleTurnManager;

	/// <summary>
	/// Enemies built by Start, keyed 0 for the boss and 1 upward for the other monsters in the
	/// order they appear in the setting data. AddUpdateMonster, ProgressAddMonster and
	/// AllMonsterDie index it by these keys.
	/// </summary>
	protected Dictionary<int, CZoneBattleMonster> MemMonsterList = new Dictionary<int, CZoneBattleMonster>();
	/// <summary>
	/// Counts objects spawned by the create steps and is reset in Start. MemEnemyCountMax holds how
	/// many monster entries the wave had.
	/// </summary>
	protected int MemEnemyCount;
	protected int MemEnemyCountMax;

	protected CUI_ShowWinLose MemWinLose;
	protected CPicking MemPicking;

    /// <summary>
    /// Number of allies currently firing their special skill. ATTACK_SPECIAL raises it once per
    /// attacker and ATTACK_END lowers it, calling EndSpecialSkill when it reaches zero.
    /// </summary>
    protected int MemSpecialAttackerCount;

	/// <summary>
	/// Battle objects grouped first by team and then by group number, filled in ProgressSetting.
	/// Group 0 holds the slotted members; other group numbers are skipped by the UI, buff and
	/// passive popup code.
	/// </summary>
	protected Dictionary<eBattleTeam, Dictionary<int, ArrayList>> MemTeamList;
	/// <summary>
	/// Shortcuts to each team's group-0 list, cached at the end of ProgressSetting. They are null
	/// before that, and Clear drops the ally one.
	/// </summary>
	protected ArrayList MemMyTeamList;
	protected ArrayList MemEnemyTeamList;

	private ArrayList passiveList  = new ArrayList();
	protected short MemPassiveUniqueIDCnt;

	protected bool MemIsFinalWave;

    /// <summary>
    /// Sum of the object IDs of every living object when PassiveBuff runs. It is used as the shared
    /// source ID for title, fame, team and item passives.
    /// </summary>
    protected ulong MemTeamBuffID;


    private float testfloat;                                      //테스트용
    private int MemAniCount;
    /// <summary>
    /// Set by PassiveUpdate when any popup was shown, so the following ProgressPassiveBuffCheck
    /// step holds the queue briefly.
    /// </summary>
    private bool MemPassiveOn;
    private float MemBuffTimer;
	/// <summary>
	/// How far behind its slot a replacement mercenary appears before running in.
	/// ProgressOpeningMercenaryChange measures the run progress against this value.
	/// </summary>
	private float MemChangeDistance = 8.0f;
    private float waitTime;

    /// <summary>
    /// Stage index of ProgressOpeningMercenaryChange, advancing from 0 to 4.
    /// </summary>
    private int MemMerCngState;
    /// <summary>
    /// Run progress of the incoming mercenary, in the same units as MemChangeDistance.
    /// </summary>
    private float MemChangTime = 0.0f;

    /// <summary>
    /// Fallen ally being swapped out. CheckMercenaryChange chooses it, and Revival puts it back
    /// into the object list.
    /// </summary>
    private CZoneBattle MemChangeCharacter;
    /// <summary>
    /// Rented mercenary built to take MemChangeCharacter's slot. Revival destroys it and hands its
    /// position back.
    /// </summary>
    private CZoneBattleMercenary MemNewCharacter;

    /// <summary>
    /// When true, UpdateActionTurnTime fills no gauges. PauseTurnAll and RemainTurnAll toggle it
    /// around the opening, special skills, defeat and revival.
    /// </summary>
    private bool MemIsPause;

    #endregion

	#region SYSTEM METHOD

    /// <summary>
    /// Creates no helpers and subscribes to no events. Update returns at once because MemState
    /// stays NONE.
    /// </summary>
    public CBattleManager() {
		this.MemState = eBattleState.NONE;
	}

	/// <summary>
	/// Builds the helpers and subscribes EvtRecvMessage to five static battle events. Static events
	/// keep this instance reachable, so Release must unsubscribe them. fucEvent_ receives the
	/// BattleEnd, BattleImmediatelyEnd and DungeonPause notifications.
	/// </summary>
	public CBattleManager(CFrameBase.FucUpdateEvent fucEvent_) {
        MemIsPause = false;
		this.MemSpecialAttackerCount = 0;
		this.MemFucActionList = new CFucActionList();
		this.MemBattleTurnManager = new CBattleTurnManager();
		this.MemFucUpdateEvent = fucEvent_;
		CBattleBaseAction.MemEvtRecvMessage 		+= this.EvtRecvMessage;
		CBattleTurnManager.MemEvtRecvMessage 		+= this.EvtRecvMessage;
		CUIBattle.MemEvtRecvMessage 				+= this.EvtRecvMessage;
		CZoneBattle.MemEvtRecvMessage 				+= this.EvtRecvMessage;
		CBattleBuffManager.MemEvtRecvMessage 		+= this.EvtRecvMessage;
		this.MemUIStartEffect = new CUIBattleStartEffect();
		this.MemPicking = new CPicking();
		this.MemTeamList = new Dictionary<eBattleTeam, Dictionary<int, ArrayList>>();
		this.MemPassiveUniqueIDCnt = 0;
		this.MemState = eBattleState.NONE;
	}

	/// <summary>
	/// Resets per-battle state, creates a CZoneBattleMonster for each monster slot, registers the
	/// monsters and queues the staged opening. MemWinLose and MemBattleUI are used without null
	/// checks, so Initialize has to run first.
	/// </summary>
	public virtual void Start(CBattleSettingData battlesettingdata_, bool isfinalwave_, string wavetext_)
    {
        // Turns stay paused through the whole opening and resume only in ProgressStart.
        PauseTurnAll();
        MemState = eBattleState.READY;
		this.MemBattleTurnManager.Clear();
		this.MemFucActionList.Clear();
        MemWinLose.Close();
        MemPicking.Clear();
        MemBattleUI.BattleOpen();

        // Tower of Ghosts runs use a different start effect and show no dungeon title.
        if (!CPlayerManager.GetInstance.MyPlayerData.MemIsPlayTowerOfGhosts)
        {
			MemUIStartEffect.BattleStartInitialize(CUIBattleStartEffect.EffectState.NORMAL_DUNGEON_BATTLESTART, wavetext_);
			MemBattleUI.SetDungeonName(wavetext_, CMapDataManager.GetInstance.GetZoneName(CMapDataManager.GetInstance.MemZone.ID));
        }
        else
        {
            MemUIStartEffect.BattleStartInitialize(CUIBattleStartEffect.EffectState.BattleStart);
        }

        // bossflag switches the opening to the boss cinematic path. num hands out keys 1, 2, 3 and
        // so on to non-boss monsters in setting order. MemMonsterList is rebuilt for every wave.
        bool bossflag = false;
        int num = 1;
        MemMonsterList.Clear();
        MemIsFinalWave = isfinalwave_;
        for (int index = 0; index < battlesettingdata_.MemMonsterPosList.Count; ++index)
        {
            CZoneBattleMonster battlemonster = new CZoneBattleMonster();
            battlemonster.MemTeam = eBattleTeam.ENEMY;
            battlemonster.MemBattleOrder = battlesettingdata_.MemMonsterPosList[index].SLOT;
			battlemonster.MemMonsterBooty = battlesettingdata_.MemMonsterPosList[index].MemMonsterBooty;
			battlemonster.MemIsBoss = battlesettingdata_.MemMonsterPosList[index].MemIsBoss;
			battlemonster.MemScale = battlesettingdata_.MemMonsterPosList[index].MemScale;
            battlemonster.MemObjectData = new CMonster();
            // The monster ID is the player ID plus slot plus 20. For example, player ID 1000 and
            // slot 2 give 1022, which stays clear of the player ID plus a small slot number that
            // ProgressStartMercenaryChange uses for allies.
            battlemonster.MemObjectData.MemID = CPlayerManager.GetInstance.MyID + (uint)battlemonster.MemBattleOrder + 20u;
			battlemonster.MemObjectData.MemObjectCode = battlesettingdata_.MemMonsterPosList[index].MemMonsterCode;
			battlemonster.MemObjectData.MemNickName = "Mon-" + battlemonster.MemBattleOrder;
            CMonsterData monsterdata = COtherXMLParser.GetInstance.GetMonsterData(battlemonster.MemObjectData.MemObjectCode);
			if (monsterdata != null)
			{
				battlemonster.SetAbilityData(battlesettingdata_.MemMonsterPosList[index], monsterdata.MemJobCode);
				MemBattleUI.SetEnemyTeamData(battlemonster.MemBattleOrder, monsterdata.MemIconNum, 0, 0);
			}
            // A boss (MemIsBoss == 1) always takes key 0 and puts its name on the UI.
            // Dictionary.Add throws if a second boss entry in the same wave also claims key 0.
            if (battlemonster.MemIsBoss == 1)
            {
                MemMonsterList.Add(0, battlemonster);
                MemBattleUI.MemBoss = monsterdata.MemName;
                bossflag = true;
            }
            else
            {
                MemMonsterList.Add(num++, battlemonster);
            }

            battlemonster.MemGeneralAttack = monsterdata.MemGeneralSkill;
            battlemonster.MemAttribute = monsterdata.MemAttribute;
            battlemonster.MemAttributeValue = battlesettingdata_.MemMonsterPosList[index].MemAttributeValue;

            // Skill and passive codes that do not resolve in the XML data are skipped rather than
            // added.
            for (ushort j = 0; j < monsterdata.MemSkillList.Count; j++)
			{
				CSkillData skilldata = COtherXMLParser.GetInstance.GetSkillData(monsterdata.MemSkillList[j]);
				if (skilldata == null)
				    continue;
				battlemonster.MemSkillList.Add(new CZoneBattle.CBattleObjentSkillData((ushort)skilldata.MemSkillCode, (ushort)skilldata.MemProbSucesee, skilldata.MemIncreaseactTime));
			}
            for (ushort j = 0; j < monsterdata.MemPassiveList.Count; j++)
            {
                CPassiveSkill passiveSkil = COtherXMLParser.GetInstance.GetPassiveSkill(monsterdata.MemPassiveList[j]);
                if (passiveSkil == null)
                {
                    continue;
                }
                battlemonster.MemMyPassiveSkillList.Add(passiveSkil);
            }
			battlemonster.MemScaleType = battlesettingdata_.MemMonsterPosList[index].MemScaleType;
			// Effect scale is the resolution ratio times the size table value, so effects follow
			// screen resolution. The scale is left unchanged when the scale type has no entry.
			CEffectSizeData sizedata = COtherXMLParser.GetInstance.GetEffectSizeData(battlesettingdata_.MemMonsterPosList[index].MemScaleType);
			if (sizedata != null)
			{
				battlemonster.MemScaleSize = cResolution.GetInstance.GetComputRadio() * sizedata.MemScaleValue;
			}
            battlemonster.MemCurrentPosition = battlesettingdata_.MemMonsterPosList[index].MemStartPosition;
            battlemonster.MemForward = battlesettingdata_.MemMonsterPosList[index].MemStartForward;
        }

        // Pushes the built monsters into the object manager. In a boss wave only the key-0 monster
        // goes in here; the rest follow later through ProgressAddMonster.
        AddUpdateMonster(MemMonsterList, bossflag);

        MemEnemyCount = 0;
        MemEnemyCountMax = battlesettingdata_.MemMonsterPosList.Count;
		// 보스전
		if (bossflag)
		{
			// 보스 컴포넌트 추가
			this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.BossStartDirectAddComponent));
            // After the camera clone step just queued, the boss path spawns the boss, zooms the
            // camera in, waits for the start cinematic to end, then registers and spawns the
            // remaining monsters.
            this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.ProgressCreateBossMonster));

            // 보스전 카메라 줌인            
			CCameraZoom zoom = CGameCameraManager.GetInstance.MemCurrentCamera.GetComponent<CCameraZoom>();
			// Without a CCameraZoom on the current camera, the zoom steps are simply not queued.
			if (zoom != null)
			{
				zoom.InitBattle();
			    this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(zoom.StartBattleCameraOn));
			    this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(zoom.UpdateBattleCameraOn));
			}
			this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.StartDirectReady));
			this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.ProgressAddMonster));
			this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.ProgressCreateMonster));
		}
        else
        {
            this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.ProgressCreateMonster));
        }
		// 일반 쫄몹 출현시에 카메라 액션.
		if (!bossflag)
		{
			CCameraZoom zoom = CGameCameraManager.GetInstance.MemCurrentCamera.GetComponent<CCameraZoom>();
			if (zoom != null)
			{
                // Tower of Ghosts sets up the camera without queuing the zoom-in animation steps.
                if (!CPlayerManager.GetInstance.MyPlayerData.MemIsPlayTowerOfGhosts)
                {
                    zoom.InitBattle();
                    this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(zoom.StartBattleCameraOn));
                    this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(zoom.UpdateBattleCameraOn));
                }
                else
                {
                    zoom.InitBattleTowerOfGhosts();
                }
			}
		}

		// Shared tail of the opening. ProgressSetting must follow creation because it reads each
		// object's GameObject, and PassiveBuff must follow ProgressSetting because it needs the
		// cached team lists. Each popup step is followed by ProgressPassiveBuffCheck, so ally and
		// enemy popups get separate pauses. The mercenary swap check and ProgressStart run last.
		this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.ProgressSetting));

        this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.MemUIStartEffect.PlayAnimation));
        this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.MemUIStartEffect.IsPlayAnimation));

        this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.ProgressPassiveBuff));

        this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.ProgressPassiveBuffUpdate));

        this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.MyTeamAniCheck));

        this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.ProgressPassiveBuffCheck));

        this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.ProgressPassiveDeBuffUpdate));

        this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.EnemyTeamAniCheck));

        this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.ProgressPassiveBuffCheck));

		this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.CheckMercenaryChange));		
		this.MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.ProgressStart));		
        // Picking on the Monster layer starts now, but CheckPickingTarget only acts once a skill
        // is selected or a special skill is armed.
        MemPicking.StartPicking("Monster");
        MemSpecialAttackerCount = 0;
	}

	/// <summary>
	/// Creates the result, battle UI and revival window wrappers once and lets the GUI manager bind
	/// them; later calls reuse them. The revival window's OK and cancel buttons are wired to
	/// OkRevivalBattle and CancleRevival.
	/// </summary>
	public virtual void Initialize() {
        if (MemWinLose == null)
        {
            MemWinLose = new CUI_ShowWinLose();
        }
        if (MemBattleUI == null)
        {
            MemBattleUI = new CUIBattle();
        }
        CNGUIMngr.GetInstance.InitBattleUI(ref MemBattleUI, ref MemWinLose);
		MemBattleUI.Init();
		MemWinLose.Init();
		if (MemRevivalWin == null)
		{
			MemRevivalWin = new CUIBattleRevivalWin();
		}
		CNGUIMngr.GetInstance.SetUIClass("RevivalWin", MemRevivalWin);
		CNGUIMngr.GetInstance.InitSubGUI("RevivalWin");
		MemRevivalWin.InitData(OkRevivalBattle, CancleRevival);
		MemBattleUI.InitailizeDungeon();
	}

    public void SetDungeonText(string text_)
    {
		MemBattleUI.SetDungeonName(text_);
    }

    public void SetDungeonText(string text01_, string text02_)
    {
        MemBattleUI.SetDungeonName(text01_, text02_);
    }

	public void InitAuto() {
		MemBattleUI.InitailizeAuto();
	}
	/// <summary>
	/// Routes slot data to the ally or enemy side of the battle UI. Enemy slots take only icon,
	/// level and enchant, so the other arguments are ignored for them.
	/// </summary>
	public void SetTeamUI(eBattleTeam team_, int slot_, int imagenum_, ulong charid_, byte level_, eMercenartRank rank_, byte enchant_, ushort normalskillcode_, float increaseTimeAct_) {
		if (team_ == eBattleTeam.MY)
		{
			MemBattleUI.SetMyTeamData(slot_, imagenum_, charid_, level_, rank_, enchant_, normalskillcode_);
		}
		else
		{
			MemBattleUI.SetEnemyTeamData(slot_, imagenum_, level_, enchant_);
		}
	}
	/// <summary>
	/// team_ is not read; skill icons are always written to the ally side.
	/// </summary>
	public void SetTeamSkillUI(eBattleTeam team_, int charslot_, int skillslot, ulong charid_, ushort skillcode_, float increaseActTime_, int imagenum_) {
		MemBattleUI.SetMyTeamSkillData(charslot_, skillslot, charid_, skillcode_, increaseActTime_, imagenum_);
	}
	public void OpenUISoldierChange(CFriendMercenary data_) {
		MemBattleUI.OpenSoldierChange(data_);
	}

	/// <summary>
	/// Cooldowns and the UI keep ticking after END so the result screen stays live. The step queue,
	/// turn manager, picking, buffs and gauges stop at END. Each frame the step queue runs before
	/// the turn manager.
	/// </summary>
	public virtual void Update() {
        if (MemState == eBattleState.NONE)
			return;
        UpdateSkillCoolTime();

		if (MemBattleUI != null) {
			MemBattleUI.Update();
		}

        if (MemState == eBattleState.END)
		{
			return;
		}
		this.MemFucActionList.ActionMain();
		this.MemBattleTurnManager.Update();
        CheckPickingTarget();
		CBattleBuffManager.GetInstance.Update();
        UpdateActionTurnTime();
		if (MemRevivalWin != null)
		{
			MemRevivalWin.Update();
		}
    }

    public void LateUpdate()
    {

    }

	/// <summary>
	/// Walks parent links up to the topmost transform. A pick may hit a child mesh, while battle
	/// objects are matched by their root GameObject.
	/// </summary>
	public Transform GetFristRoot(Transform root_) {
		if (root_.parent != null) {
			return GetFristRoot(root_.parent);
		}

		return root_;
	}

	/// <summary>
	/// Turns a tap on a battle object into either the special-skill target or the target of the
	/// selected single-target skill. Returns false when nothing was picked or picking does not
	/// apply this frame. It acts only when a special skill is armed without a target, or when a
	/// skill with ONLY scope is selected.
	/// </summary>
	public virtual bool CheckPickingTarget()
    {
		if (MemBattleTurnManager.GetSpecialSkillState() == eBATTLE_SPECIAL_STATE.SPECIAL_PLAY) {
			return false;
        }
		if (MemBattleTurnManager.GetSpecialSkillState() == eBATTLE_SPECIAL_STATE.SPECIAL_READY) {
			if (MemBattleTurnManager.MemSpecialSkillTarget != null) {
				return false;
			}
		}
		else {
			if (!MemBattleTurnManager.IsSelectedSkillInfo()) {
				return false;
			}

			if (MemBattleTurnManager.MemSelectSkillInfo.MemTargetScope != CSkillData.eTargetScope.ONLY) {
				return false;
			}    
        }

        // The root of the hit transform is matched against living objects that are idle, not
        // frozen and in group 0, and the first match wins.
        Transform picttransform = MemPicking.Update();
		if (null == picttransform)
			return false;
        picttransform = GetFristRoot(picttransform);

		bool result = false;

        foreach (CZoneBattle battleobj in AllObjectManager.GetInstance.MemObjectList.Values)
        {
			if (battleobj.GetTotalHP() <= 0) {
				continue;
			}
		    if (battleobj.MemGameObject == null)
			{
				continue;
			}
			if (!picttransform.Equals(battleobj.MemGameObject.transform))
			{
				continue;
			}
            if (!battleobj.IsEmptyActionList())
            {
                continue;
            }
            if (battleobj.GetBuffState(eBATTLE_BUFF.FREEZING))
            {
                continue;
            }
            if (battleobj.MemGroupNumber != 0) {
                continue;
            }

            battleobj.StartShiny(0.5f, Color.white);
            battleobj.PlayReadyGround();
			// With a special skill armed, the pick only records the target; the launch is decided
			// by the check after the loop.
			if (MemBattleTurnManager.GetSpecialSkillState() == eBATTLE_SPECIAL_STATE.SPECIAL_READY) {
				MemBattleTurnManager.MemSpecialSkillTarget = battleobj;
                result = true;
                break;
			}
			else {
                CZoneBattle autoChar = AllObjectManager.GetInstance.Find(
                    MemBattleTurnManager.MemSelectSkillInfo.MemAttackID.Value) as CZoneBattle;
                // If the selected attacker is itself the target of an attack in progress, the
                // order is refused with notice text 999 and nothing changes.
                if (autoChar != null && 0 < autoChar.IsTargetedCount) {
                    CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.
                        GetGameTextData(999));
                    return false;            
                }

				battleobj.StopReadyGround();
				battleobj.PlayAttackGround();
				// Builds a single-target attack turn for the selected attacker, adds the skill's
				// aggro to the attacker and clears the target's accumulated aggro. It then
				// dispatches ATTACK_SKILL through EvtRecvMessage as if the event had come from
				// outside.
				CBattleTurnInfoAttack battleturninfo = new CBattleTurnInfoAttack(
                    MemBattleTurnManager.MemSelectSkillInfo.MemAttackID.Value, MemBattleTurnManager.MemSelectSkillInfo.MemSkillCode);
				CSkillData skilldata = COtherXMLParser.GetInstance.GetSkillData(MemBattleTurnManager.MemSelectSkillInfo.MemSkillCode);
				if (skilldata == null)
					return false;
                autoChar.MemAggro.AccrueData += skilldata.MemAggro;
                battleobj.MemAggro.AccrueData = 0;
				battleturninfo.MemTargetInfoList.Add(new CBattleTargetInfo(battleobj, 0f));
                EvtRecvMessage(eEVT_BATTLE.ATTACK_SKILL, battleturninfo, null, null);
                result = true;
			}
		}
		// After a successful pick, check records whether any living ally that is neither frozen
		// nor stunned remains. checkCharCount stays true only if no living object is mid-action
		// and, in auto mode, no group-0 ally is waiting on a full gauge. For example, an ally
		// still swinging makes checkCharCount false, so turns pause and the launch is left to
		// ATTACK_END once that swing finishes.
		if (result)
		{
			bool check = false;
			bool checkCharCount = true;
			foreach (CZoneBattle battleobj in AllObjectManager.GetInstance.MemObjectList.Values)
			{
				if (battleobj.GetTotalHP() <= 0) {
					continue;
				}
				battleobj.StopTargetArrow();
                if (!battleobj.IsEmptyActionList() || (battleobj.IsFullActionTime() && CPlayerManager.GetInstance.MemIsAuto
                    && battleobj.MemTeam == eBattleTeam.MY && battleobj.MemTeam == eBattleTeam.MY
                    && battleobj.MemGroupNumber == 0))
				{
                    checkCharCount = false;
				}
                if (battleobj.MemTeam == eBattleTeam.ENEMY)
                {
                    continue;
                }
                if (battleobj.GetBuffState(eBATTLE_BUFF.FREEZING))
                {
                    continue;
                }
                if (battleobj.GetBuffState(eBATTLE_BUFF.STUN))
                {
                    continue;
                }
                check = true;
			}
			// With no usable ally, the armed special is cancelled with notice 898 and turns
			// resume. Otherwise turns pause, and the special plays now only if everyone is idle.
			if (MemBattleTurnManager.MemSpecialSkillTarget != null) {
                if (!check)
                {
					RemainTurnAll();
                    CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(898));
					MemBattleTurnManager.CancelSpecialSkill();
					MemBattleUI.CancleSpecialSkill();
					MemSpecialAttackerCount = 0;
					return false;
                }
                else if (checkCharCount) {
                    PlaySpecialSkill();
                    MemBattleTurnManager.MemSpecialSkillTarget.StopReadyGround();
                    MemBattleTurnManager.MemSpecialSkillTarget.PlayAttackGround();
                    MemBattleTurnManager.SetSpecialSkillState(eBATTLE_SPECIAL_STATE.SPECIAL_PLAY);
                }
				PauseTurnAll();
			}
		}
		return true;
    }

    /// <summary>
    /// Tears down one battle's objects and UI state but keeps the helpers and event subscriptions,
    /// so Start can run again. ProgressSetting rebuilds the dropped ally list.
    /// </summary>
    public void Clear() {
		this.MemBattleTurnManager.Clear();
		this.MemFucActionList.Clear();
        MemWinLose.Close();
        MemPicking.Clear();
        MemBattleUI.BattleEnd();
		CBattleBuffManager.GetInstance.Clear();
        AllObjectManager.GetInstance.AllRemoveBattleObject();
        foreach (CZoneBattle battleobj in AllObjectManager.GetInstance.MemObjectList.Values)
        {
            battleobj.Clear();
        }
		MemTeamList.Clear();
		MemMyTeamList = null;

        this.MemFucActionList.test();
    }

	/// <summary>
	/// Final teardown. Each helper is released once and nulled, so a second call skips it. The
	/// nested team lists are emptied and the static events are unsubscribed, after which this
	/// instance cannot run another battle.
	/// </summary>
	public virtual void Release()
    {
		if (MemFucActionList != null)
		{
			MemFucActionList.Clear();
			MemFucActionList = null;
        }
		if (MemBattleTurnManager != null)
		{
			MemBattleTurnManager.Release();
			MemBattleTurnManager = null;
        }
		if (MemWinLose != null)
		{
			MemWinLose.Close();
			MemWinLose = null;
        }
		if (MemPicking != null)
		{
			MemPicking.Clear();
			MemPicking = null;
        }
        if (MemBattleUI != null)
		{
            MemBattleUI.Release();
            MemBattleUI = null;
        }
		if (MemUIStartEffect != null)
		{
			MemUIStartEffect.Release();
			MemUIStartEffect = null;
		}
		if (MemMyTeamList != null) MemMyTeamList = null;
        if (MemEnemyTeamList != null) MemEnemyTeamList = null;
		if (MemMyTeamList != null) MemMyTeamList = null;
        if (MemEnemyTeamList != null) MemEnemyTeamList = null;
		// Group keys are visited by index from 0 to the group count minus one. A group with a
		// higher key is dropped only by the Clear calls that follow.
		if (MemTeamList != null)
		{
			if (MemTeamList.ContainsKey(eBattleTeam.MY)) {
			    for (int i = 0; i < MemTeamList[eBattleTeam.MY].Count; i++)
			    {
				    if (!MemTeamList[eBattleTeam.MY].ContainsKey(i))
					    continue;
				    MemTeamList[eBattleTeam.MY][i].Clear();
				    MemTeamList[eBattleTeam.MY][i] = null;
			    }
			    MemTeamList[eBattleTeam.MY].Clear();
			    MemTeamList[eBattleTeam.MY] = null;
			}
            if (MemTeamList.ContainsKey(eBattleTeam.ENEMY)) {
				for(int i = 0 ; i < MemTeamList[eBattleTeam.ENEMY].Count ; ++i)
				{
					if (!MemTeamList[eBattleTeam.ENEMY].ContainsKey(i))
						continue;
					MemTeamList[eBattleTeam.ENEMY][i].Clear();
					MemTeamList[eBattleTeam.ENEMY][i] = null;
				}
				MemTeamList[eBattleTeam.ENEMY].Clear();
				MemTeamList[eBattleTeam.ENEMY] = null;
			}
			MemTeamList.Clear();
			MemTeamList = null;
		}
		CBattleTurnManager.MemEvtRecvMessage -= this.EvtRecvMessage;
		CBattleBaseAction.MemEvtRecvMessage -= this.EvtRecvMessage;
		CUIBattle.MemEvtRecvMessage -= this.EvtRecvMessage;
		CZoneBattle.MemEvtRecvMessage -= this.EvtRecvMessage;
		CBattleBuffManager.MemEvtRecvMessage -= this.EvtRecvMessage;
		CBattleBuffManager.GetInstance.Clear();
    }

    #endregion
    #region METHOD


    /// <summary>
    /// Spawns every object in the object manager whose CreateObject reports true this call. Each
    /// one gets the common spawn effect, its whole hierarchy moves onto the Monster layer that
    /// picking uses, and MemEnemyCount goes up. The step returns true in a single call whatever
    /// CreateObject reports.
    /// </summary>
    protected bool ProgressCreateMonster()
    {
        foreach (CZoneBattle battleobj in AllObjectManager.GetInstance.MemObjectList.Values)
        {
			if (!battleobj.CreateObject())
			{
			    continue;
			}

			UnityEngine.Object Prefab = Resources.Load("Effect/00.Prefabs_all/09. Battle/hfx-common-spawn01");
			if(Prefab != null)
			{
                GameObject Eff = GameObject.Instantiate(Prefab) as GameObject;
			    Eff.transform.parent = battleobj.MemGameObject.transform;
			    Eff.transform.localPosition = Vector3.zero;
			    Eff.transform.localScale = Eff.transform.localScale;
            }


			foreach (Transform childTrans in battleobj.MemGameObject.GetComponentsInChildren<Transform>()) 
			{
			    childTrans.gameObject.layer = LayerMask.NameToLayer("Monster");
			}

			++MemEnemyCount;
		}
        return true;
    }

	/// <summary>
	/// Caches the named child transforms used as anchors (ID, spine, centre, damage and attack
	/// dummies) and adds the HP bar, order label, target arrow and ground markers. It resets the
	/// targeting and expected-damage counters and files each living object into MemTeamList by team
	/// and group. Dead objects are skipped, so they get no anchors and no team entry.
	/// </summary>
	protected bool ProgressSetting()
    {
        foreach (CZoneBattle battleobj in AllObjectManager.GetInstance.MemObjectList.Values)
        {
			if (battleobj.GetTotalHP() <= 0) {
				continue;
			}
			if (battleobj.MemDummyID == null)
			{
				Transform trans = CGUIPrefabManager.GetInstance.FindChildALL(battleobj.MemGameObject.transform, "Dummy_ID");
				if (trans != null)
				{
                    battleobj.MemDummyID = trans;
				}
			}
			if (battleobj.MemDummyBody == null)
			{
				Transform trans = CGUIPrefabManager.GetInstance.FindChildALL(battleobj.MemGameObject.transform, "Bip01 Spine");
				if (trans != null)
				{
					battleobj.MemDummyBody = trans;
				}                
			}
			if (battleobj.MemDummyC == null)
			{
				Transform trans = CGUIPrefabManager.GetInstance.FindChildALL(battleobj.MemGameObject.transform, "Dummy_C");
				if (trans != null)
				{
					battleobj.MemDummyC = trans;
				}
			}
			if (battleobj.MemDummyDamage == null)
			{
				Transform trans = CGUIPrefabManager.GetInstance.FindChildALL(battleobj.MemGameObject.transform, "Dummy_DAMAGE");
				if (trans != null)
				{
					battleobj.MemDummyDamage = trans;
				}
			}
			if (battleobj.MemDummyAttack == null)
			{
				Transform trans = CGUIPrefabManager.GetInstance.FindChildALL(battleobj.MemGameObject.transform, "Dummy_ATTACK");
				if (trans != null)
				{
					battleobj.MemDummyAttack = trans;
				}
			}
			// The box collider is found but disabled, so it takes no part in physics or picking
			// until something enables it.
			if (battleobj.MemBoxCollider == null) {
				Transform trans = CGUIPrefabManager.GetInstance.FindChildALL(battleobj.MemGameObject.transform, "Box_collider");
				if (trans != null)
				{
					battleobj.MemBoxCollider = trans.collider;
					battleobj.MemBoxCollider.enabled = false;
				}
			}
			battleobj.AddBattleHpBarObj();
			battleobj.AddUIBattleOrder();
            battleobj.AddTargetArrow();
            battleobj.CreateReadyGround();
            battleobj.CreateAttackGround();
			battleobj.IsTargetedCount = 0;
			battleobj.MemOldTotalDamageMin = 0;
			battleobj.MemOldTotalDamageMax = 0;
			if (!MemTeamList.ContainsKey(battleobj.MemTeam))
			{
				MemTeamList.Add(battleobj.MemTeam, new Dictionary<int, ArrayList>());
			}
			if (!MemTeamList[battleobj.MemTeam].ContainsKey(battleobj.MemGroupNumber))
			{
				MemTeamList[battleobj.MemTeam].Add(battleobj.MemGroupNumber, new ArrayList());
			}            
			MemTeamList[battleobj.MemTeam][battleobj.MemGroupNumber].Add(battleobj);
		}

		// Group 0 of each team is cached for the passive code. Either list stays null if that team
		// had no living group-0 object.
		MemMyTeamList = GetTeamList(eBattleTeam.MY, 0);
		MemEnemyTeamList = GetTeamList(eBattleTeam.ENEMY, 0);
		return true;
    }

    protected bool ProgressPassiveBuff()
	{
        return PassiveBuff();
	}

    /// <summary>
    /// Applies passives in layers: each living object's own passives, then the player's title
    /// passive, every fame tier passed, team buffs and item buffs. It returns false before the
    /// player-wide layers when a cached team list is null, for example a wave with no living
    /// enemies.
    /// </summary>
    protected virtual bool PassiveBuff()
    {
        //초기화
        MemTeamBuffID = 0;
        // MemTeamBuffID is summed before any player-wide passive is applied. For example, two
        // living objects with IDs 1021 and 1022 give 2043.
        foreach (CZoneBattle battleobj in AllObjectManager.GetInstance.MemObjectList.Values)
        {
            if (battleobj.MemObjectData == null)
            {
                continue;
            }
            if (battleobj.GetTotalHP() <= 0)
            {
                continue;
            }
            //패시브 버프에 유니크 아이디를 보내기 위한 데이터
            MemTeamBuffID += battleobj.MemObjectData.MemID;
            SetMyPassiveData(battleobj);
        }

        if (MemMyTeamList == null)
        {
            return false;
        }
        if (MemEnemyTeamList == null)
        {
            return false;
        }

        //칭호 보너스
        CTitleInfoData titledata = COtherXMLParser.GetInstance.GetTitleInfoData(CPlayerManager.GetInstance.MyPlayerData.MemTitleCode);
        if (titledata != null)
        {
            CPassiveSkill passiveSkil = COtherXMLParser.GetInstance.GetPassiveSkill(titledata.MemPassiveCode);
            if (passiveSkil != null)
            {
                SetPassiveData(passiveSkil);
            }
        }

        //명성 보너스
        for (int i = 0; i < COtherXMLParser.GetInstance.GetFameInfoDataList.Count; i++)
        {
            CFameInfoData famedata = COtherXMLParser.GetInstance.GetFameInfoDataList[i];
            if (famedata == null)
            {
                continue;
            }
            if (CPlayerManager.GetInstance.MyPlayerData.MemTitleHonor <= famedata.MemFame)
            {
                continue;
            }
            CPassiveSkill passiveSkil = COtherXMLParser.GetInstance.GetPassiveSkill(famedata.MemPassiveCode);
            if (passiveSkil == null)
            {
                continue;
            }
            SetPassiveData(passiveSkil);
        }

        //팀 버프
        for (int i = 0; i < CTeamBuffManager.GetInstance.MemMyPassiveList.Count; i++)
        {
            CPassiveSkill passiveSkill = CTeamBuffManager.GetInstance.MemMyPassiveList[i];
            if (passiveSkill == null)
            {
                continue;
            }
            SetPassiveData(passiveSkill);
        }
        for (int i = 0; i < CBuffManager.GetInstance.GetMyItemBuff().Count; i++)
        {
            CPassiveSkill passiveSkill = CBuffManager.GetInstance.GetMyItemBuff()[i];
            if (passiveSkill == null)
            {
                continue;
            }
            SetPassiveData(passiveSkill);
        }

        return true;
    }

	/// <summary>
	/// Hands a player-wide passive to the living members of one side: MYTEAM targets the player's
	/// team and any other value the enemy team. SLOT_01 to SLOT_03 match battle orders 1 to 3, ALL
	/// reaches everyone, and SLOT_00 reaches nobody. So the member in battle order 0 never gets a
	/// slot-specific passive here.
	/// </summary>
	private void SetPassiveData(CPassiveSkill passive_)
	{
		eBattleTeam team = (passive_.MemTargetTeam == CPassiveSkill.eTargetTeam.MYTEAM) ? eBattleTeam.MY : eBattleTeam.ENEMY;
        //팀 버프
		if (team == eBattleTeam.MY)
		{
			for (int i = 0; i < MemMyTeamList.Count; i++)
			{
                CZoneBattle battleChar = MemMyTeamList[i] as CZoneBattle;
                if (battleChar == null)
                {
                    continue;
                }
                if (battleChar.GetTotalHP() <= 0)
                {
                    continue;
                }
                if (battleChar.MemObjectData == null)
                {
                    continue;
                }
				switch (passive_.MemTargetScope)
				{
					case CPassiveSkill.eTargetScope.SLOT_00:
						break;
					case CPassiveSkill.eTargetScope.SLOT_01:
						if (battleChar.MemBattleOrder == 1)
						{
                            battleChar.AddPassiveSkill(MemTeamBuffID, passive_);
						}
						break;
					case CPassiveSkill.eTargetScope.SLOT_02:
                        if (battleChar.MemBattleOrder == 2)
						{
                            battleChar.AddPassiveSkill(MemTeamBuffID, passive_);
						}
						break;
					case CPassiveSkill.eTargetScope.SLOT_03:
                        if (battleChar.MemBattleOrder == 3)
						{
                            battleChar.AddPassiveSkill(MemTeamBuffID, passive_);
						}
						break;
					case CPassiveSkill.eTargetScope.ALL:
						//언제 어떤 이유로 죽을지 모르니 저장.
                        battleChar.AddPassiveSkill(MemTeamBuffID, passive_);
						break;
				}
			}
		}
        //적팀 버프
		else
		{
			for (int i = 0; i < MemEnemyTeamList.Count; i++)
			{
                CZoneBattle battleChar = MemEnemyTeamList[i] as CZoneBattle;
                if (battleChar == null)
                {
                    continue;
                }
                if (battleChar.GetTotalHP() <= 0)
                {
                    continue;
                }
                if (battleChar.MemObjectData == null)
                {
                    continue;
                }
				switch (passive_.MemTargetScope)
				{
					case CPassiveSkill.eTargetScope.SLOT_00:
						break;
					case CPassiveSkill.eTargetScope.SLOT_01:
                        if (battleChar.MemBattleOrder == 1)
						{
                            battleChar.AddPassiveSkill(MemTeamBuffID, passive_);
						}
						break;
					case CPassiveSkill.eTargetScope.SLOT_02:
                        if (battleChar.MemBattleOrder == 2)
						{
                            battleChar.AddPassiveSkill(MemTeamBuffID, passive_);
						}
						break;
					case CPassiveSkill.eTargetScope.SLOT_03:
                         if (battleChar.MemBattleOrder == 3)
						{
                            battleChar.AddPassiveSkill(MemTeamBuffID, passive_);
						}
						break;
					case CPassiveSkill.eTargetScope.ALL:
						//언제 어떤 이유로 죽을지 모르니 저장.
                        battleChar.AddPassiveSkill(MemTeamBuffID, passive_);
						break;
				}
			}
		}
	}


    /// <summary>
    /// Both animation checks delegate to AniEndCheck, which always returns true, so these queued
    /// steps finish at once.
    /// </summary>
    protected bool MyTeamAniCheck()
    {
        return AniEndCheck(CPassiveSkill.eTargetTeam.MYTEAM);
    }

    protected bool EnemyTeamAniCheck()
    {
        return AniEndCheck(CPassiveSkill.eTargetTeam.ENEMY);
    }

    protected bool AniEndCheck(CPassiveSkill.eTargetTeam bufftype_)
    {
        return true;
    }

    protected bool ProgressPassiveBuffUpdate()
    {
        //자신의 버프에서 팀이 내팀인놈
        return PassiveUpdate(CPassiveSkill.eTargetTeam.MYTEAM);
    }

    protected bool ProgressPassiveDeBuffUpdate()
    {
        //자신의 디버프에서 팀이 상대팀인놈(내패시브와 상대 어그로팀 ID값 비교)
        return PassiveUpdate(CPassiveSkill.eTargetTeam.ENEMY);
    }

    /// <summary>
    /// Shows a floating popup over each living group-0 object of the given side that carries
    /// passives, listing each distinct buff text once. It then plays the group passive effect for
    /// all of them together. The side test compares the numeric values of eBattleTeam and
    /// CPassiveSkill.eTargetTeam, so MY must keep the same value as MYTEAM and ENEMY the same as
    /// ENEMY. The popup sits at MemDummyBody, cached by ProgressSetting.
    /// </summary>
    protected bool PassiveUpdate(CPassiveSkill.eTargetTeam bufftype_)
    {
		List<CZoneBattle> battlecharList = new List<CZoneBattle>();
        foreach (CZoneBattle battleobj in AllObjectManager.GetInstance.MemObjectList.Values)
        {
            //소환수는 무시
            if (battleobj.MemGroupNumber > 0)
            {
                continue;
            }
            if (battleobj.GetTotalHP() <= 0)
            {
                continue;
            }
            if ((int)battleobj.MemTeam != (int)bufftype_)
            {
                continue;
            }
            string buftext = string.Empty;
            Dictionary<string, CPassiveSkill.eTargetTeam> dic = new Dictionary<string, CPassiveSkill.eTargetTeam>();
            for (int i = 0; i < battleobj.MemMyPassiveSkillList.Count; i++)
            {
                CPassiveSkill passiveSkill = battleobj.MemMyPassiveSkillList[i] as CPassiveSkill;
                if (passiveSkill == null)
                {
                    continue;
                }

                // A duplicate buff text keeps the target team of its first occurrence.
                if (!dic.ContainsKey(passiveSkill.MemBuffText))
                {
                    dic.Add(passiveSkill.MemBuffText, passiveSkill.MemTargetTeam);
                }
                MemPassiveOn = true;
            }
            if (dic.Count < 1)
            {
                continue;
            }

			battlecharList.Add(battleobj);

            Vector3 pos = Vector3.zero;
            pos = new Vector3(battleobj.MemDummyBody.position.x, battleobj.MemDummyBody.position.y, battleobj.MemDummyBody.position.z);
            CBattleUIEffectManager.GetInstance.PlayPassiveBuff(pos, dic);
        }

		if (battlecharList.Count > 0) {
			CBattleUIEffectManager.GetInstance.PassiveEffect(battlecharList, bufftype_);
		}

        return true;
    }

    /// <summary>
    /// Lets the queue move on at once when no popup was shown. Otherwise it holds for 1.1 seconds
    /// of frame time from its first poll, then clears the flag so the next popup step starts fresh.
    /// </summary>
    protected bool ProgressPassiveBuffCheck()
    {
        //패시브 스킬 걸렸으면 ㅠㅠ
        if (MemPassiveOn)
        {
            MemBuffTimer += Time.deltaTime;
            if (MemBuffTimer >= 1.1f)
            {
                MemBuffTimer = 0.0f;
                MemPassiveOn = false;
                return true;
            }
        }
        else
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Finishes after five seconds of accumulated frame time and resets for its next use.
    /// </summary>
    protected bool ProgressWait()
	{
        waitTime += Time.deltaTime;
        if (5.0f <= waitTime)
        {
            waitTime = 0.0f;
            return true;
        }
        return false;
    }

	/// <summary>
	/// Resumes the gauges and gives every team group staggered starting gauges with turn icons
	/// shown. It then marks the battle started; until then ATTACK_SPECIAL_SELECT is refused by its
	/// READY check.
	/// </summary>
	protected virtual bool ProgressStart()
	{
		RemainTurnAll();
		foreach(Dictionary<int, ArrayList> groc in MemTeamList.Values)
		{
			foreach(ArrayList teamPtr in groc.Values)
			{
				StartActionTurn(teamPtr, true);
			}
		}
        MemState = eBattleState.START;
		MemBattleUI.BattleStart(MemIsFinalWave);
		return true;
	}

    /// <summary>
    /// Builds the rented friend mercenary that takes MemChangeCharacter's slot. It reuses the
    /// fallen unit's ID so it can replace it in the object manager, falling back to the player ID
    /// plus the slot when that unit has no data. Stats come from the rental data, then resolvable
    /// skills, passives and each equipped friend item are added. A rental must exist in
    /// SoldierBaseData when a swap is queued.
    /// </summary>
    private bool ProgressStartMercenaryChange() {
        uint uniqueID = MemChangeCharacter.MemObjectData != null ? MemChangeCharacter.MemObjectData.MemID : CPlayerManager.GetInstance.MyPlayerData.MemID + MemChangeCharacter.MemBattleOrder;
		CFriendMercenary friendMercenaryData = SoldierBaseData.GetInstance.GetRentalFriendMercenary();

		MemNewCharacter = new CZoneBattleMercenary();
        MemNewCharacter.MemTeam = eBattleTeam.MY;
        MemNewCharacter.MemBattleOrder = MemChangeCharacter.MemBattleOrder;
        MemNewCharacter.MemObjectData = new CSummoner();
		MemNewCharacter.MemObjectData.MemID = uniqueID;
		MemNewCharacter.MemObjectData.MemObjectCode = (ushort)friendMercenaryData.MemMercenary.MemId;
		MemNewCharacter.MemObjectData.MemNickName = friendMercenaryData.MemMercenary.MemName;
		MemNewCharacter.MemCurrentPosition = MemChangeCharacter.MemCurrentPosition;
        MemNewCharacter.MemForward = MemChangeCharacter.MemForward;
		MemNewCharacter.MemCreateObjectState = CZoneObject.eCreatObjectState.Ready;
		MemNewCharacter.MemCharacterLoadState = CZoneObject.eCharacterLoadState.None;

		MemNewCharacter.SetAbilityData(friendMercenaryData.MemMercenary, friendMercenaryData.MemLevel, (byte)friendMercenaryData.MemEnchant);

		MemNewCharacter.MemGeneralAttack = friendMercenaryData.MemMercenary.MemGeneralAttack;
		MemNewCharacter.MemAttribute = friendMercenaryData.MemMercenary.MemAttribute;
		MemNewCharacter.MemAttributeValue = friendMercenaryData.MemMercenary.MemAttributeValue;

		for(ushort j = 0 ; j < friendMercenaryData.MemMercenary.MemSkillList.Count ; j++)
		{
			CSkillData skilldata = COtherXMLParser.GetInstance.GetSkillData(friendMercenaryData.MemMercenary.MemSkillList[j]);
			if (skilldata == null)
				continue;
			MemNewCharacter.MemSkillList.Add(new CZoneBattle.CBattleObjentSkillData((ushort)skilldata.MemSkillCode, (ushort)skilldata.MemProbSucesee, skilldata.MemIncreaseactTime));
		}

		for (ushort j = 0; j < friendMercenaryData.MemMercenary.MemPassiveSkill.Count; j++)
		{
			CPassiveSkill passiveSkil = COtherXMLParser.GetInstance.GetPassiveSkill(friendMercenaryData.MemMercenary.MemPassiveSkill[j]);
			if (passiveSkil == null)
			{
				continue;
			}
			MemNewCharacter.MemMyPassiveSkillList.Add(passiveSkil);
		}

		for(int i = 0 ; i < CGUIInventoryMngr.GetInstance.GetFriendSoldierEquipItem().Length ; ++i)
		{
			MemNewCharacter.SetItemAbilityData(CGUIInventoryMngr.GetInstance.GetFriendSoldierEquipItem(i));
		}

        return true;
    }

    /// <summary>
    /// Waits until the model is created, then gives it a trigger sphere on the Player layer and
    /// caches the same anchors as ProgressSetting. It hides the box collider object, adds UI
    /// markers with the ID label off, and places the model MemChangeDistance back along its facing
    /// so it can run in. Its gauge is marked full.
    /// </summary>
    private bool ProgressUpdateMercenaryChange() {
		if (!MemNewCharacter.CreateObject())
		{
			return false;
		}
		SphereCollider collider = MemNewCharacter.MemGameObject.AddComponent<SphereCollider>();
        collider.center = new Vector3(0, 1.0f, 0);
        collider.radius = 0.8f;
        collider.isTrigger = true;
		MemNewCharacter.MemGameObject.layer = LayerMask.NameToLayer("Player");


		if (MemNewCharacter.MemDummyID == null)
		{
			Transform trans = CGUIPrefabManager.GetInstance.FindChildALL(MemNewCharacter.MemGameObject.transform, "Dummy_ID");
			if (trans != null)
			{
                MemNewCharacter.MemDummyID = trans;
			}
		}
		if (MemNewCharacter.MemDummyBody == null)
		{
			Transform trans = CGUIPrefabManager.GetInstance.FindChildALL(MemNewCharacter.MemGameObject.transform, "Bip01 Spine");
			if (trans != null)
			{
				MemNewCharacter.MemDummyBody = trans;
			}
		}
		if (MemNewCharacter.MemDummyC == null)
		{
			Transform trans = CGUIPrefabManager.GetInstance.FindChildALL(MemNewCharacter.MemGameObject.transform, "Dummy_C");
			if (trans != null)
			{
				MemNewCharacter.MemDummyC = trans;
			}
		}
		if (MemNewCharacter.MemDummyDamage == null)
		{
			Transform trans = CGUIPrefabManager.GetInstance.FindChildALL(MemNewCharacter.MemGameObject.transform, "Dummy_DAMAGE");
			if (trans != null)
			{
				MemNewCharacter.MemDummyDamage = trans;
			}
		}
		if (MemNewCharacter.MemDummyAttack == null)
		{
			Transform trans = CGUIPrefabManager.GetInstance.FindChildALL(MemNewCharacter.MemGameObject.transform, "Dummy_ATTACK");
			if (trans != null)
			{
				MemNewCharacter.MemDummyAttack = trans;
			}
		}
		if (MemNewCharacter.MemBoxCollider == null)
		{
			Transform trans = CGUIPrefabManager.GetInstance.FindChildALL(MemNewCharacter.MemGameObject.transform, "Box_collider");
			if (trans != null)
			{
				MemNewCharacter.MemBoxCollider = trans.collider;
				MemNewCharacter.MemBoxCollider.enabled = false;
				MemNewCharacter.MemBoxCollider.isTrigger = false;
				trans.gameObject.SetActive(false);
			}
		}
		MemNewCharacter.AddTargetArrow();
		MemNewCharacter.AddBattleHpBarObj();
		MemNewCharacter.AddUIBattleOrder();
		MemNewCharacter.OffUIDummyID();

        MemNewCharacter.MemGameObject.transform.position -= MemNewCharacter.MemGameObject.transform.forward * MemChangeDistance;
		MemNewCharacter.PlayAnimation("Run");

		MemNewCharacter.MemActCurrentTime = 0f;
		MemNewCharacter.MemIsFullActionTime = true;
		return true;
    }

	/// <summary>
	/// Stage machine for the swap-in, polled until stage 4 returns true. Stage 0 hides the fallen
	/// unit once its Die animation ends, 1 runs the newcomer in along the ground, 2 and 3 start and
	/// await the summon effect, and 4 swaps the newcomer into the object list and UI.
	/// </summary>
	private bool ProgressOpeningMercenaryChange() {
		switch (MemMerCngState) {
            case 0: {
				// With no animation component there is nothing to wait for, so the unit is hidden
				// at once.
				if (MemChangeCharacter.MemAnimationSupport == null) {
					MemChangeCharacter.MemGameObject.SetActive(false);
					MemChangeCharacter.OffUIDummyID();
					MemChangTime = 0f;
					MemMerCngState++;
				}
				else if (!MemChangeCharacter.MemAnimationSupport.isPlaying("Die")) {
					MemChangeCharacter.MemGameObject.SetActive(false);
					MemChangeCharacter.OffUIDummyID();
					MemChangTime = 0f;
					//포탈타는 패시브 삭제
					foreach (CZoneBattle battleobj in AllObjectManager.GetInstance.MemObjectList.Values)
					{
						if (battleobj.GetTotalHP() <= 0) {
							continue;
						}
						if (battleobj.MemObjectData == null) {
							continue;
						}
						battleobj.DeletePassiveSkill(MemChangeCharacter.MemObjectData.MemID);
					}
					MemMerCngState++;
				}
			}
			break;
			case 1: {
                // Progress grows 16 units per second, so the 8-unit run takes half a second. For
                // example, at progress 4 the newcomer stands 4 units behind its slot.
                MemChangTime += Time.deltaTime * 16;

				if (MemChangeDistance <= MemChangTime) {
                    MemChangTime = 0f;
                    MemNewCharacter.MemGameObject.transform.position = MemNewCharacter.MemCurrentPosition;
                    MemNewCharacter.PlayAnimation("Wait");

                    UnityEngine.Object Prefab = Resources.Load("Effect/00.Prefabs_all/09. Battle/hfx-common-spawn01");
                    if (Prefab != null)
                    {
                        GameObject Eff = GameObject.Instantiate(Prefab) as GameObject;
                        Eff.transform.parent = MemNewCharacter.MemGameObject.transform;
                        Eff.transform.localPosition = Vector3.zero;
                        Eff.transform.localScale = Eff.transform.localScale;
                    }

					MemMerCngState++;
				}
				else {
                    Vector3 temp = MemNewCharacter.MemCurrentPosition - MemNewCharacter.MemGameObject.transform.forward * (MemChangeDistance - MemChangTime);
                    RaycastHit rayHit;
                    // Casts straight down from height 500 onto the TerrainB layer so the runner
                    // follows the ground; with no hit, the current height is kept.
                    Ray ray = new Ray(new Vector3(temp.x, 500.0f, temp.z), Vector3.down);

                    if (Physics.Raycast(ray, out rayHit, 1000.0f, 1 << LayerMask.NameToLayer("TerrainB")))
                    {
                        MemNewCharacter.MemGameObject.transform.position = rayHit.point;
                    }
                    else
                    {
                        MemNewCharacter.MemGameObject.transform.position = new Vector3(temp.x, MemNewCharacter.MemGameObject.transform.position.y, temp.z);
                    }
				}
            }
			break;
			case 2: {
				MemUIStartEffect.BattleStartInitialize(CUIBattleStartEffect.EffectState.Summon);
                MemUIStartEffect.PlayAnimation();
                MemMerCngState++;
            }
            break;
            case 3: {
                if (MemUIStartEffect.IsPlayAnimation())
                {
                    MemMerCngState++;
                }
            }
            break;
            case 4: {
				// Removing and then adding under the same ID replaces the fallen unit's entry with
				// the newcomer without a duplicate-key error.
				AllObjectManager.GetInstance.MemObjectList.Remove(MemNewCharacter.MemObjectData.MemID);
                AllObjectManager.GetInstance.MemObjectList.Add(MemNewCharacter.MemObjectData.MemID, MemNewCharacter);
				MemNewCharacter.OnUIDummyID();

                SetTeamUI(eBattleTeam.MY, MemChangeCharacter.MemBattleOrder, (int)SoldierBaseData.GetInstance.GetRentalFriendMercenary().MemMercenary.MemTextureNumber, MemNewCharacter.MemObjectData.MemID, SoldierBaseData.GetInstance.GetRentalFriendMercenary().MemLevel, SoldierBaseData.GetInstance.GetRentalFriendMercenary().MemMercenary.MemRank, (byte)SoldierBaseData.GetInstance.GetRentalFriendMercenary().MemEnchant, SoldierBaseData.GetInstance.GetRentalFriendMercenary().MemMercenary.MemGeneralAttack, SoldierBaseData.GetInstance.GetRentalFriendMercenary().MemMercenary.MemIncreaseAct);
				for(ushort skillindex = 0 ; skillindex < SoldierBaseData.GetInstance.GetRentalFriendMercenary().MemMercenary.MemSkillList.Count ; ++skillindex)
				{
					CSkillData skilldata = COtherXMLParser.GetInstance.GetSkillData(SoldierBaseData.GetInstance.GetRentalFriendMercenary().MemMercenary.MemSkillList[skillindex]);
					if (skilldata == null)
						continue;
					SetTeamSkillUI(eBattleTeam.MY, MemNewCharacter.MemBattleOrder, skillindex, MemNewCharacter.MemObjectData.MemID, SoldierBaseData.GetInstance.GetRentalFriendMercenary().MemMercenary.MemSkillList[skillindex], skilldata.MemIncreaseactTime, skilldata.MemImageNum);
				}
				MemBattleUI.MercenaryChange(MemNewCharacter.MemBattleOrder);
                if (CPlayerManager.GetInstance.MemIsAuto)
                {
                    AutoSkill(MemNewCharacter);
                }
                // The camera follows the newcomer only when the replaced unit was the player's own
                // character.
                if (MemChangeCharacter is CZoneBattleMyChar)
                {
                    CGameCameraManager.GetInstance.MemCurrentCamera.GetComponent<CCameraZoom>().MemTarget = MemNewCharacter.MemGameObject;

                }
                SetMyPassiveData(MemNewCharacter);
                return true;
            }
		}
		return false;
    }

    /// <summary>
    /// Holds the queue while any animated object is still playing Die or has pending actions, so
    /// results appear only after the last blow lands. Then it clears the game camera manager.
    /// </summary>
    protected bool ProgressEnging()
	{
        foreach (CZoneBattle battleobj in AllObjectManager.GetInstance.MemObjectList.Values)
        {
            if (battleobj == null)
            {
                continue;
            }
            if (battleobj.MemAnimationSupport == null)
            {
                continue;
            }
            if (battleobj.MemAnimationSupport.isPlaying("Die") || (!battleobj.IsEmptyActionList()))
            {
                return false;
            }
        }

        CGameCameraManager.GetInstance.Clear();
        return true;
    }

    protected bool ProgressRevivalOpen()
    {
        MemRevivalWin.Open();
        return true;
    }

    protected bool ProgressEnd()
    {
        // Reports the outcome to the frame owner, so MemWinLose.IsWIN must be set before this step
        // runs.
        MemFucUpdateEvent("BattleEnd", MemWinLose.IsWIN);
        return true;
    }

    /// <summary>
    /// Central handler for events from battle objects, the turn manager, the UI and the buff
    /// manager; this class also calls it directly. IsTargetedCount and the expected-damage totals
    /// rise when an attack starts (ATTACK, ATTACK_SKILL, ATTACK_SPECIAL). ATTACK_END lowers them by
    /// the same skill's figures, so the two must stay balanced.
    /// </summary>
    public virtual void EvtRecvMessage(eEVT_BATTLE message_, object value0_, object value1_, object value2_)
    {
		switch (message_)
		{
			// Automatic or queued attack starting. Living targets get their targeted count and
			// expected damage raised, and a group-0 player ally's skill button is marked used. If
			// a single-target skill is selected, the target arrows are refreshed; when the
			// selected attacker is itself under attack, candidates get the no-target arrow
			// instead.
			case eEVT_BATTLE.ATTACK:
			{
				CBattleTurnInfoAttack battleturninfo = value0_ as CBattleTurnInfoAttack;
				if (battleturninfo == null)
				{
					break;
				}
				CZoneBattle battleChar = AllObjectManager.GetInstance.Find(battleturninfo.MemAttackID.Value) as CZoneBattle;
				if (battleChar == null)
				{
					break;
				}
                if (battleChar.MemGameObject == null)
	            {
					break;
				}

				{
					CSkillData skilldata = COtherXMLParser.GetInstance.GetSkillData(battleturninfo.MemSkillCode);
					for (int i = 0; i < battleturninfo.MemTargetInfoList.Count; i++)
					{
						CBattleTargetInfo battletargetinforesult = battleturninfo.MemTargetInfoList[i] as CBattleTargetInfo;
						if (battletargetinforesult == null)
						{
							continue;
						}
						if (battletargetinforesult.MemBattleObject.GetTotalHP() <= 0)
						{
							continue;
						}
						battletargetinforesult.MemBattleObject.IsTargetedCount += 1;
						if (skilldata != null)
						{
							battletargetinforesult.MemBattleObject.MemOldTotalDamageMin += skilldata.GetDamageMin(battleChar, battletargetinforesult.MemBattleObject, battleChar.MemSkillDamageMinMax);
							battletargetinforesult.MemBattleObject.MemOldTotalDamageMax += skilldata.GetDamageMax(battleChar, battletargetinforesult.MemBattleObject, battleChar.MemSkillDamageMinMax); ;
						}
					}
				}

				if (MemBattleTurnManager.GetSpecialSkillState() == eBATTLE_SPECIAL_STATE.SPECIAL_READY
					&& battleChar.MemTeam == eBattleTeam.ENEMY)
				{
					battleChar.StopTargetArrow();
				}

				// 내팀은 UI서 스킬 온/오프.
				if (battleChar.MemTeam == eBattleTeam.MY && battleChar.MemGroupNumber == 0) {
					MemBattleUI.UseSelectedSkill(battleChar.MemBattleOrder, battleturninfo.MemSkillCode);
				}

				// 공격할 수 있는 상대를 체크
				if (MemBattleTurnManager.IsSelectedSkillInfo() && 
                    MemBattleTurnManager.MemSelectSkillInfo.MemTargetScope ==
                        CSkillData.eTargetScope.ONLY) {
					CZoneBattle autoChar = AllObjectManager.GetInstance.Find(
                        MemBattleTurnManager.MemSelectSkillInfo.MemAttackID.Value) as CZoneBattle;
					if (autoChar != null) {
						foreach (CZoneBattle battleobj in AllObjectManager.GetInstance.MemObjectList.Values) {
							if (battleobj.GetTotalHP() <= 0) {
								continue;
							}
							// 그룹 타켓 및 소환수 판단
							if (MemBattleTurnManager.MemSelectSkillInfo.MemTargetTeam != battleobj.MemTeam) {
								continue;
							}
                            if (battleChar.MemGroupNumber != 0) {
                                continue;
                            }

							if (!battleobj.IsEmptyActionList()) {
								continue;
							}
							if (battleobj.GetBuffState(eBATTLE_BUFF.FREEZING)) {
								continue;
							}
                            if (0 < autoChar.IsTargetedCount) {
                                battleobj.PlayNoTargetArrow();
                                continue;
                            }
							battleobj.PlayTargetArrow();
						}
					}
					if (MemBattleTurnManager.MemSelectSkillInfo.MemTargetTeam == battleChar.MemTeam) {
						battleChar.StopTargetArrow();
					}
				}

				// The third argument is true for every battle type except CBattleWorldBoss and
				// CBattleRankManager.
				battleChar.UpdateActionAttack(battleturninfo.MemSkillCode, battleturninfo.MemTargetInfoList,
				    !(this is CBattleWorldBoss) && !(this is CBattleRankManager));
			}
			break;
			// Manually picked attack, sent by CheckPickingTarget. It gets the same counter
			// bookkeeping as ATTACK, then the selection is cleared and the turn is stored in the
			// turn manager's selected list.
			case eEVT_BATTLE.ATTACK_SKILL:
			{
				CBattleTurnInfoAttack battleturninfo = value0_ as CBattleTurnInfoAttack;
				if (battleturninfo == null)
				{
					break;
				}
				CZoneBattle battleChar = AllObjectManager.GetInstance.Find(battleturninfo.MemAttackID.Value) as CZoneBattle;
				if (battleChar == null)
				{
					break;
				}
                if (battleChar.MemGameObject == null)
	            {
					break;
				}
				battleChar.StopReadyGround();
				battleChar.PlayAttackGround();
				{
					CSkillData skilldata = COtherXMLParser.GetInstance.GetSkillData(battleturninfo.MemSkillCode);
					for (int i = 0; i < battleturninfo.MemTargetInfoList.Count; i++)
					{
						CBattleTargetInfo battletargetinforesult = battleturninfo.MemTargetInfoList[i] as CBattleTargetInfo;
						if (battletargetinforesult == null)
						{
							continue;
						}
						if (battletargetinforesult.MemBattleObject.GetTotalHP() <= 0)
						{
							continue;
						}
						battletargetinforesult.MemBattleObject.IsTargetedCount += 1;
						if (skilldata != null)
						{
							battletargetinforesult.MemBattleObject.MemOldTotalDamageMin += skilldata.GetDamageMin(battleChar, battletargetinforesult.MemBattleObject, battleChar.MemSkillDamageMinMax);
							battletargetinforesult.MemBattleObject.MemOldTotalDamageMax += skilldata.GetDamageMax(battleChar, battletargetinforesult.MemBattleObject, battleChar.MemSkillDamageMinMax); ;
						}
					}
				}

				battleChar.UpdateActionAttack(battleturninfo.MemSkillCode, battleturninfo.MemTargetInfoList,
				    !(this is CBattleWorldBoss) && !(this is CBattleRankManager));
				MemBattleUI.UseSelectedSkill(battleChar.MemBattleOrder, battleturninfo.MemSkillCode);
				MemBattleTurnManager.ClearSelectSkillInfo();
				MemBattleTurnManager.MemBattleTurnSelectedList.Add(battleturninfo);
			}
			break;
			// value0_ is the special target, and a null value0_ ends this case with no effect.
			// Every living opponent of the target that is not stunned or frozen fires its special
			// skill at it, read from character data for the player character and from mercenary
			// data otherwise. Each attacker raises MemSpecialAttackerCount; for example, three
			// able allies raise it to 3, and the third ATTACK_END ends the special.
			case eEVT_BATTLE.ATTACK_SPECIAL:
			{
				CZoneBattle rootchar = value0_ as CZoneBattle;
				if (rootchar == null)
				{
					break;
				}
				ArrayList list = AllObjectManager.GetInstance.FindForTeam(rootchar.MemTeam == eBattleTeam.MY ? eBattleTeam.ENEMY : eBattleTeam.MY);
				// With no one on the opposing team, the handler returns without touching the
				// target's markers.
				if (list.Count <= 0) {
                    return;
                }
				for (int i = 0; i < list.Count; i++)
				{
					ArrayList targetList = new ArrayList();
					CZoneBattle battleChar = list[i] as CZoneBattle;
					if (battleChar == null)
					{
						continue;
					}
	                if (battleChar.MemGameObject == null)
		            {
						continue;
					}
					if (battleChar.GetTotalHP() <= 0)
					{
						continue;
					}
					if (battleChar.GetBuffState(eBATTLE_BUFF.STUN))
					{
						continue;
					}
					if (battleChar.GetBuffState(eBATTLE_BUFF.FREEZING))
					{
						continue;
					}

					ushort specialSkillCode = 0;
					if (battleChar is CZoneBattleMyChar)
					{
						CCharacterData chardata = COtherXMLParser.GetInstance.GetCharacterData(battleChar.MemObjectData.MemObjectCode);
						if (chardata == null)
						{
							continue;
						}
						specialSkillCode = chardata.MemSpecialSkill;
					}
					else
					{
						CMercenaryBase merdata = COtherXMLParser.GetInstance.GetMercenaryData(battleChar.MemObjectData.MemObjectCode);
						if (merdata == null)
						{
							continue;
						}
						specialSkillCode = merdata.MemSpecialSkill;
					}

					CSkillData mySkilldata = COtherXMLParser.GetInstance.GetSkillData(specialSkillCode);
					if (mySkilldata == null)
					{
						continue;
					}

					targetList.Clear();
					rootchar.IsTargetedCount += 1;

					rootchar.MemOldTotalDamageMin += mySkilldata.GetDamageMin(battleChar, rootchar, battleChar.MemSkillDamageMinMax);
					rootchar.MemOldTotalDamageMax += mySkilldata.GetDamageMax(battleChar, rootchar, battleChar.MemSkillDamageMinMax);
					targetList.Add(new CBattleTargetInfo(rootchar, 0f));
					battleChar.UpdateActionSpecialAttack(specialSkillCode, targetList);

					battleChar.StopReadyGround();
					battleChar.PlayAttackGround();
					MemSpecialAttackerCount++;
				}
				rootchar.StopReadyGround();
				rootchar.PlayAttackGround();


			}
			break;
			// Skill button pressed: value0_ is the attacker ID and value1_ the skill code. An
			// armed special is cancelled, a different selected skill is replaced, and a rejected
			// selection is cancelled on both sides. Single-target skills start picking on the
			// Player layer for ally targets and on the Monster layer otherwise.
			case eEVT_BATTLE.ATTACK_SELECT:
			{
				ulong uniqueID = Convert.ToUInt32(value0_);

				ushort skillCode = Convert.ToUInt16(value1_);
                if (MemBattleTurnManager.GetSpecialSkillState() == eBATTLE_SPECIAL_STATE.SPECIAL_READY) {
                    if (MemBattleTurnManager.MemSpecialSkillTarget != null)
                    {
                        RemainTurnAll();
                    }
    				MemBattleTurnManager.CancelSpecialSkill();
                    MemBattleUI.CancleSpecialSkill();
                    MemSpecialAttackerCount = 0;
				}
				if (MemBattleTurnManager.IsSelectedSkillInfo() && 
                    MemBattleTurnManager.MemSelectSkillInfo.MemSkillCode != skillCode) {
                    MemBattleTurnManager.CancelSelectSkillInfo();
				}
                if (!MemBattleTurnManager.SetSelectSkillInfo(uniqueID, skillCode)) {
            	    MemBattleTurnManager.CancelSelectSkillInfo();
                    MemBattleUI.CancleSelectedSkill();
				}

				if (MemBattleTurnManager.MemSelectSkillInfo.MemTargetScope ==
				    CSkillData.eTargetScope.ONLY) {
					if (MemBattleTurnManager.MemSelectSkillInfo.MemTargetTeam == eBattleTeam.MY) {
						MemPicking.StartPicking("Player");
					}
                    else
                    {
						MemPicking.StartPicking("Monster");
					}
				}
			}
			break;
			// Arms the special skill. While it is armed without a target, another press is
			// ignored; with a target, the press cancels and re-arms. Idle enemies that are not
			// frozen get target arrows, and idle allies able to use a special step forward with a
			// ready marker.
			case eEVT_BATTLE.ATTACK_SPECIAL_SELECT:
			{
                // 배틀 시작전에는 선택 못하게
                if (MemState == eBattleState.READY) {
                    return;
                }
				if (MemBattleTurnManager.GetSpecialSkillState() == eBATTLE_SPECIAL_STATE.SPECIAL_READY) {
					// 캔슬
                    if (MemBattleTurnManager.MemSpecialSkillTarget != null)
                    {
    					RemainTurnAll();
                        MemBattleTurnManager.CancelSpecialSkill();
                        MemBattleUI.CancleSpecialSkill();
                        MemSpecialAttackerCount = 0;
				    }
                    else {
                        break;
                    }
				}
                if (MemBattleTurnManager.IsSelectedSkillInfo()) {
                    MemBattleTurnManager.CancelSelectSkillInfo();
                    MemBattleUI.CancleSelectedSkill();
                }

                foreach (CZoneBattle battleobj in AllObjectManager.GetInstance.MemObjectList.Values) {
                    if (battleobj.GetTotalHP() <= 0) {
                        continue;
                    }
                    if (!battleobj.IsEmptyActionList()) {
                        continue;
                    }
                    if (battleobj.MemTeam == eBattleTeam.ENEMY)
                    {
                        if (battleobj.GetBuffState(eBATTLE_BUFF.FREEZING))
                        {
                            continue;
                        }
                        battleobj.PlayTargetArrow();
                    }
                    else {
                        battleobj.StopTargetArrow();
                        if (battleobj.CheckNotUseSpicialSkill()) {
                            continue;
                        }
                        battleobj.StartFrontMove();
                        battleobj.PlayReadyGround();
                    }
                }
                MemPicking.StartPicking("Monster");
                MemBattleTurnManager.SetSelectSpecialSkill();
			}
			break;
			// value0_ is the attacker, value1_ the target list and value2_ the skill code. Undoes
			// the counters added when the attack began.
			case eEVT_BATTLE.ATTACK_END:
			{
					CZoneBattle attacker = value0_ as CZoneBattle;
					ArrayList targetList = value1_ as ArrayList;
					ushort skillCode = Convert.ToUInt16(value2_);
					CSkillData skillData = COtherXMLParser.GetInstance.GetSkillData(skillCode);
					if (attacker == null) {
						break;
					}
					if (targetList == null) {
						break;
					}

					// 카메라 off
					CGameCameraManager.GetInstance.OffSkillCameraOne(attacker.MemObjectData.MemID);

					for (int i = 0; i < targetList.Count; i++) {
						CBattleTargetInfo battletargetinforesult = targetList[i] as CBattleTargetInfo;
						if (battletargetinforesult == null) {
							continue;
						}
						if (battletargetinforesult.MemBattleObject.GetTotalHP() <= 0) {
							continue;
						}
						battletargetinforesult.MemBattleObject.IsTargetedCount -= 1;
						if (skillData != null) {
							battletargetinforesult.MemBattleObject.MemOldTotalDamageMin -= skillData.GetDamageMin(attacker, battletargetinforesult.MemBattleObject, attacker.MemSkillDamageMinMax);
							battletargetinforesult.MemBattleObject.MemOldTotalDamageMax -= skillData.GetDamageMax(attacker, battletargetinforesult.MemBattleObject, attacker.MemSkillDamageMinMax);
						}
					}

					// 스페셜 스킬 시전
					if (MemBattleTurnManager.GetSpecialSkillState() == eBATTLE_SPECIAL_STATE.SPECIAL_PLAY) {
						// During a special skill, each finishing attacker lowers the count and the
						// last one ends the special. The turn bookkeeping below is skipped for
						// these attacks.
						if ((--MemSpecialAttackerCount) <= 0) {
							EndSpecialSkill();
						}
						for (int i = 0; i < targetList.Count; i++)
						{
							CBattleTargetInfo battletarget = targetList[i] as CBattleTargetInfo;
							if (battletarget.MemBattleObject == null)
							{
								continue;
							}
							battletarget.Clear();
						}
						return;
					}
					// A regular attack finished: the order label goes off and the gauge refills.
					// For a player ally during START, the skill button resets and the skill's
					// special points are added.
					attacker.TurnOffUIBattleOrder();
					attacker.PlayIncreaseAct();
                    if (attacker.MemGroupNumber == 0) {
						MemBattleUI.TurnResultOff(attacker.MemTeam, attacker.MemBattleOrder);
                        if (attacker.MemTeam == eBattleTeam.MY && MemState == eBattleState.START) {
	                        MemBattleUI.UsedSelectedSkill(attacker.MemBattleOrder, skillCode);

                            if (skillData != null) {
	                            MemBattleUI.SetSpecialSkillPoint(skillData.MemSpecialPoint);
                            }
                        }
                    }
                    
					// If a special target was picked while this attack was running, the launch is
					// retried with the same checks as CheckPickingTarget, except the attacker no
					// longer counts as busy. If the special is armed without a target, the
					// attacker and its living targets regain their step-forward or arrow state now
					// that they are idle.
					if (MemBattleTurnManager.GetSpecialSkillState() == eBATTLE_SPECIAL_STATE.SPECIAL_READY) {
						if (MemBattleTurnManager.MemSpecialSkillTarget != null) {
							bool check = false;
							bool checkCharCount = true;
							foreach (CZoneBattle battleobj in AllObjectManager.GetInstance.MemObjectList.Values)
							{
								if (battleobj.GetTotalHP() <= 0) {
									continue;
								}
								if ((!battleobj.IsEmptyActionList() && attacker.MemObjectData.MemID != battleobj.MemObjectData.MemID)
                                    || (battleobj.IsFullActionTime() && CPlayerManager.GetInstance.MemIsAuto
                                    && battleobj.MemTeam == eBattleTeam.MY && battleobj.MemGroupNumber == 0)) {
									checkCharCount = false;
								}
                                if (battleobj.MemTeam == eBattleTeam.ENEMY)
                                {
                                    continue;
                                }
                                if (battleobj.GetBuffState(eBATTLE_BUFF.FREEZING))
                                {
                                    continue;
                                }
                                if (battleobj.GetBuffState(eBATTLE_BUFF.STUN))
                                {
                                    continue;
                                }
								check = true;
							}
                            if (!check)
                            {
								RemainTurnAll();
                                CChatManager.GetInstance.AddNotice(COtherGameTextXml.GetInstance.GetGameTextData(887));
								MemBattleTurnManager.CancelSpecialSkill();
								MemBattleUI.CancleSpecialSkill();
                                MemSpecialAttackerCount = 0;
                            }
                            else if(checkCharCount){
                                PlaySpecialSkill();
                                MemBattleTurnManager.MemSpecialSkillTarget.StopReadyGround();
                                MemBattleTurnManager.MemSpecialSkillTarget.PlayAttackGround();
                                MemBattleTurnManager.SetSpecialSkillState(eBATTLE_SPECIAL_STATE.SPECIAL_PLAY);
                            }
						} 
                        else {
							if (attacker.MemTeam == eBattleTeam.MY) {
								attacker.StartFrontMove();
							}
							else {
								attacker.PlayTargetArrow();
							}
							for(int i = 0 ; i < targetList.Count ; ++i) {
								CBattleTargetInfo battletarget = targetList[i] as CBattleTargetInfo;
								if (battletarget == null) {
									continue;
								}
								if (battletarget.MemBattleObject.GetTotalHP() <= 0) {
									continue;
								}
								if (battletarget.MemBattleObject.MemTeam == eBattleTeam.MY) {
									battletarget.MemBattleObject.StartFrontMove();
								} else {
									battletarget.MemBattleObject.PlayTargetArrow();
								}
							}
						}
					} 
                    else if (MemBattleTurnManager.IsSelectedSkillInfo()) {
                        if (MemBattleTurnManager.MemSelectSkillInfo.MemTargetScope ==
                            CSkillData.eTargetScope.ONLY)
                        {
                            CZoneBattle autoChar = AllObjectManager.GetInstance.Find(
                                MemBattleTurnManager.MemSelectSkillInfo.MemAttackID.Value) as CZoneBattle;
                            if (autoChar != null)
                            {
                                foreach (CZoneBattle battleobj in AllObjectManager.GetInstance.MemObjectList.Values)
                                {
                                    if (battleobj.GetTotalHP() <= 0)
                                    {
                                        continue;
                                    }
                                    // 그룹 타켓 및 소환수 판단
                                    if (MemBattleTurnManager.MemSelectSkillInfo.MemTargetTeam != battleobj.MemTeam)
                                    {
                                        continue;
                                    }
                                    if (!battleobj.IsEmptyActionList() &&
                                        attacker.MemObjectData.MemID != battleobj.MemObjectData.MemID)
                                    {
                                        continue;
                                    }
                                    if (battleobj.GetBuffState(eBATTLE_BUFF.FREEZING))
                                    {
                                        continue;
                                    }
                                    if (0 < autoChar.IsTargetedCount)
                                    {
                                            battleobj.PlayNoTargetArrow();
                                            continue;
                                    }
                                    battleobj.PlayTargetArrow();
                                }
                            }
                        }
                    }

					// The attacker's turn entry is removed last, after all UI and special
					// handling.
					MemBattleTurnManager.RemoveTurn(attacker.MemObjectData.MemID);
			}
			break;
			// value0_ is either the damaged object, with the damage in value1_, or a
			// CEvtBattleTargetDamageData carrying both sides. If the damaged unit is the selected
			// attacker and CheckNotUseSkill now returns text, the selection is cancelled.
			case eEVT_BATTLE.TARGET_DAMAGE:
			{
				CZoneBattle formObj = null;
				CZoneBattle targetObj = null;
				float damage = 0;
				float specialpoint = 0;
				if (value0_ is CZoneBattle) {
					targetObj = value0_ as CZoneBattle;
					damage = Convert.ToSingle(value1_);
					specialpoint = 0.0f;
				}
                else {
					CEvtBattleTargetDamageData evtdata = value0_ as CEvtBattleTargetDamageData;
					formObj = evtdata.MemAttackObj;
					targetObj = evtdata.MemTargetObj;
					damage = evtdata.MemDamage;
					specialpoint = evtdata.MemSpecialPoint;
				}
				if (targetObj == null) {
					break;
				}
				MemBattleUI.DamageTarget(targetObj.MemTeam, targetObj.MemBattleOrder);
				if (targetObj.CheckNotUseSkill() != String.Empty && MemBattleTurnManager.IsSelectedSkillInfo()) {
                    if (MemBattleTurnManager.MemSelectSkillInfo.MemAttackID == targetObj.MemObjectData.MemID &&
                        MemBattleTurnManager.MemSelectSkillInfo.MemAttackID != null) {
                        MemBattleTurnManager.CancelSelectSkillInfo();
                        MemBattleUI.CancleSelectedSkill();
                    }
				}

				CBattleWorkCamMngr.GetInstance.HitCamera(targetObj.MemGameObject);
			}
			break;
			// Removes passives the dead unit granted to others, runs its death, and clears its
			// turn and any selection it owned. A boss death ends the wave as a win: the remaining
			// monsters die, the end steps are queued and all buffs are stripped. Otherwise a fully
			// dead team decides the outcome.
			case eEVT_BATTLE.TARGET_DIE:
			{
				CEvtBattleTargetDieData data = value0_ as CEvtBattleTargetDieData;
				if (data == null) {
					break;
				}
				CZoneBattle formObj = data.MemAttackObj;
				if (formObj == null) {
					break;
				}
				CZoneBattle targetObj = data.MemTargetObj;
				if (targetObj == null) {
					break;
				}

				foreach (CZoneBattle battleobj in AllObjectManager.GetInstance.MemObjectList.Values)
				{
					if (battleobj.GetTotalHP() <= 0) {
						continue;
					}
					if (battleobj.MemObjectData == null) {
						continue;
					}
					battleobj.DeletePassiveSkill(targetObj.MemObjectData.MemID);
				}
				targetObj.Died();	

				CBattleWorkCamMngr.GetInstance.HitCamera(targetObj.MemGameObject);

				OBJECTSLOT_TYPE battlechartype = OBJECTSLOT_TYPE.OBJECTSLOT_CHAR;
				CZoneBattleMercenary battlemerchar = formObj as CZoneBattleMercenary;
                if (battlemerchar == null || !battlemerchar.MemObjectData.Equals(battlemerchar.MemFriendData))
				{
					if (formObj.MemBattleOrder == 0) {
						battlechartype = OBJECTSLOT_TYPE.OBJECTSLOT_CHAR;
					}
					else if (formObj.MemBattleOrder == 1) {
						battlechartype = OBJECTSLOT_TYPE.OBJECTSLOT_MERCENARYSLOT1;
					}
					else if (formObj.MemBattleOrder == 2) {
						battlechartype = OBJECTSLOT_TYPE.OBJECTSLOT_MERCENARYSLOT2;
					}
					else if (formObj.MemBattleOrder == 3) {
						battlechartype = OBJECTSLOT_TYPE.OBJECTSLOT_MERCENARYSLOT3;
					}
				}
				// An ally death may start a reserved mercenary swap.
				if (targetObj.MemTeam == eBattleTeam.MY)
				{
					CheckMercenaryChange();
				}

                // 카드 리스트 트리거
                CQuestDataManager.GetInstance.RenderMsg(targetObj.MemObjectData.MemObjectCode);
                

				MemBattleTurnManager.RemoveTurn(targetObj.MemObjectData.MemID);
				MemBattleUI.DieTarget(targetObj.MemTeam, targetObj.MemBattleOrder);
                if (MemBattleTurnManager.MemSelectSkillInfo.MemAttackID != null &&
                    MemBattleTurnManager.MemSelectSkillInfo.MemAttackID == targetObj.MemObjectData.MemID) {
					MemBattleTurnManager.CancelSelectSkillInfo();
					MemBattleUI.CancleSelectedSkill();
				}
				// During a special skill, a boss death ends the wave at once, without the death
				// cinematic or the camera zoom-out.
				if (MemBattleTurnManager.GetSpecialSkillState() == eBATTLE_SPECIAL_STATE.SPECIAL_PLAY) {
					CZoneBattleMonster monster = targetObj as CZoneBattleMonster;
					if (monster != null &&
					    monster.MemIsBoss == 1) {
						MemWinLose.IsWIN = true;
	                    MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.AllMonsterDie));
                        MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.ProgressEnging));
               			MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.ProgressEnd));
						foreach (CZoneBattle battleobj in AllObjectManager.GetInstance.MemObjectList.Values) {
							if (battleobj == null) {
								continue;
							}
							if (battleobj.GetTotalHP() <= 0) {
								continue;
							}
							CBattleBuffManager.GetInstance.AllDelete(battleobj);
						}
                        return;
                    }
				}
				else {
					CZoneBattleMonster monster = targetObj as CZoneBattleMonster;
					if (monster != null &&
					    monster.MemIsBoss == 1) {

				        // The boss death cinematic plays only when the work camera is off or
				        // finished. Either way the remaining monsters die and the end steps
				        // follow.
				        if (global::CBattleWorkCamMngr.GetInstance.GetWorkState() == WorkState.Off || global::CBattleWorkCamMngr.GetInstance.GetWorkState() == WorkState.End)
				        {
					        //보스 데스 다이렉트
                            GameObject directObj = (GameObject)GameObject.Instantiate(CGameCameraManager.GetInstance.MemCurrentCamera.gameObject);
					        if (null != directObj)
					        {
						        directObj.AddComponent<CBossDieDirect>();
                                directObj.GetComponent<CBossDieDirect>().ObjectSetting(targetObj.MemGameObject);
					        }
                            MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.DieDirectReady));
				        }
	                    MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.AllMonsterDie));
						CCameraZoom zoom = CGameCameraManager.GetInstance.MemCurrentCamera.GetComponent<CCameraZoom>();
						if (zoom != null)
						{
						    MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(zoom.StartBattleCameraOff));
						    MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(zoom.UpdateBattleCameraOff));
						}
                        MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.ProgressEnging));
               			MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.ProgressEnd));
						MemWinLose.IsWIN = true;
						foreach (CZoneBattle battleobj in AllObjectManager.GetInstance.MemObjectList.Values) {
							if (battleobj == null) {
								continue;
							}
							if (battleobj.GetTotalHP() <= 0) {
								continue;
							}
							CBattleBuffManager.GetInstance.AllDelete(battleobj);
						}
						// An armed special skill is dropped, and turns resume only if its target
						// was the unit that died.
						if (MemBattleTurnManager.GetSpecialSkillState() == eBATTLE_SPECIAL_STATE.SPECIAL_READY) {
                            //포탈, 적이 죽음 체크
                            if (targetObj.Equals(MemBattleTurnManager.MemSpecialSkillTarget))
                            {
    							RemainTurnAll();
                            }
							MemBattleUI.CancleSpecialSkill();
							MemSpecialAttackerCount = 0;
							MemBattleTurnManager.ClearSpecialSkill();
						}
                        return;
                    }
                    else {
                        if (targetObj.Equals(MemBattleTurnManager.MemSpecialSkillTarget)) {
                            RemainTurnAll();
                            MemBattleUI.CancleSpecialSkill();
                            MemSpecialAttackerCount = 0;
                            MemBattleTurnManager.ClearSpecialSkill();
                        }
                    }
				}
                // When the whole team is dead, a lost ally team opens the revival window with
                // turns paused unless IsCheckRevival is already set, in which case the battle
                // ends. A dead enemy team is a win.
                bool check = CheckDiedTeam(targetObj.MemTeam);
				if (check)
				{
					MemWinLose.IsWIN = targetObj.MemTeam == eBattleTeam.MY ? false : true;
					if (targetObj.MemTeam == eBattleTeam.MY) {
						MemWinLose.IsWIN = false;
                        if (!MemRevivalWin.IsCheckRevival)
                        {
    						MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.ProgressEnging));
    						MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(this.ProgressRevivalOpen));
                            PauseTurnAll();
						}
                        else
                        {
	                        EndBattle();
                        }
					}
					else {
                        MemBattleUI.BattleAllDieEnemyTeam();
						MemWinLose.IsWIN = true;
                        EndBattle();
                    }
					if (MemBattleTurnManager.GetSpecialSkillState() == eBATTLE_SPECIAL_STATE.SPECIAL_READY) {
                        MemBattleUI.CancleSpecialSkill();
						MemSpecialAttackerCount = 0;
						MemBattleTurnManager.ClearSpecialSkill();
					}
					
					foreach (CZoneBattle battleobj in AllObjectManager.GetInstance.MemObjectList.Values) {
						if (battleobj == null) {
							continue;
						}
						if (battleobj.GetTotalHP() <= 0) {
							continue;
						}
						CBattleBuffManager.GetInstance.AllDelete(battleobj);
					}
				}
			}
			break;

            // Switching to auto clears any manual selection. Every living, idle group-0 ally
            // waiting on a full gauge gets an automatic turn unless one is already queued for it.
            case eEVT_BATTLE.UI_TURN_AUTO_ON:
                // 선택한 타겟 제거
                if (MemBattleTurnManager.IsSelectedSkillInfo()) {
                    MemBattleTurnManager.CancelSelectSkillInfo();
                    MemBattleUI.CancleSelectedSkill();
                }

                MemBattleUI.ChangeToAuto();
                foreach (CZoneBattle battleobj in AllObjectManager.GetInstance.MemObjectList.Values) {
                    if (battleobj.GetTotalHP() <= 0) {
                        continue;
                    }
                    if (battleobj.MemTeam == eBattleTeam.ENEMY) {
                        continue;
                    }
                    if (0 < battleobj.MemGroupNumber) {
                        continue;
                    }
                    // 공격 시간이 가득차지 않았으면
                    if (!battleobj.IsFullActionTime()) {
                        continue;
                    }
                    // 공격중이면 패스
                    if (!battleobj.IsEmptyActionList()) {
                        continue;
                    }

                    MemBattleUI.SkillListOff(battleobj.MemBattleOrder);
                    MemBattleUI.AutoTurnResultOnChar(battleobj.MemBattleOrder);

                    if (MemBattleTurnManager.IsCheckBattleTurnInfo(battleobj.MemObjectData.MemID)) {
                        continue;
                    }
                    AutoSkill(battleobj);
                }
                break;

            // Switching to manual deletes the queued automatic turns and reopens the skill list
            // for each waiting ally.
            case eEVT_BATTLE.UI_TURN_AUTO_OFF:
                if (MemBattleTurnManager.IsSelectedSkillInfo()) {
                    MemBattleTurnManager.CancelSelectSkillInfo();
                    MemBattleUI.CancleSelectedSkill();
                }
                foreach (CZoneBattle battleobj in AllObjectManager.GetInstance.MemObjectList.Values) {
                    if (battleobj.GetTotalHP() <= 0) {
                        continue;
                    }
                    if (battleobj.MemTeam == eBattleTeam.ENEMY) {
                        continue;
                    }
                    if (0 < battleobj.MemGroupNumber) {
                        continue;
                    }
                    if (!battleobj.IsFullActionTime()) {
                        continue;
                    }
                    if (!battleobj.IsEmptyActionList()) {
                        continue;
                    }
                    MemBattleTurnManager.DeleteBattleTurnInfo(battleobj.MemObjectData.MemID);

                    MemBattleUI.TurnResultOnSkillList(eBattleTeam.MY, battleobj.MemBattleOrder);
                    MemBattleUI.TurnResultOnChar(eBattleTeam.MY, battleobj.MemBattleOrder);
                }
                break;
            case eEVT_BATTLE.DUNGEON_EXIT:
                MemFucUpdateEvent("BattleImmediatelyEnd", null);
                break;
            // Buff events update the UI only for group-0 objects, which are the ones with UI
            // slots.
            case eEVT_BATTLE.BUFF_ADD:
                {
                    CZoneBattle buffObj = value0_ as CZoneBattle;
                    CEvtBuffData evtdata = value1_ as CEvtBuffData;
                    if (buffObj == null) {
                        break;
                    }
                    if (evtdata == null) {
                        break;
                    }
                    if (buffObj.MemGroupNumber != 0) {
                        break;
                    }
                    MemBattleUI.AddBuff(buffObj.MemTeam, buffObj.MemBattleOrder, evtdata.MemBuffIndex, evtdata.MemBuffCode, evtdata.MemTextureNumber);
                }
                break;
            case eEVT_BATTLE.BUFF_DELETE:
                {
                    CZoneBattle buffObj = value0_ as CZoneBattle;
                    CEvtBuffData evtdata = value1_ as CEvtBuffData;
                    if (buffObj == null) {
                        break;
                    }
                    if (buffObj.MemGroupNumber != 0) {
                        break;
                    }
                    MemBattleUI.DeleteBuff(buffObj.MemTeam, buffObj.MemBattleOrder, evtdata.MemBuffIndex, evtdata.MemBuffCode);
                }
                break;
            case eEVT_BATTLE.BUFF_FLASH:
                {
                    CZoneBattle buffObj = value0_ as CZoneBattle;
                    ushort time = Convert.ToUInt16(value1_);
                    if (buffObj == null) {
                        break;
                    }
                    if (buffObj.MemGroupNumber != 0) {
                        break;
                    }
                    MemBattleUI.FlashBuff(buffObj.MemTeam, buffObj.MemBattleOrder, time);
                }
                break;
			case eEVT_BATTLE.MERCENARY_CHANGE_RESERVE:
				CheckMercenaryChange();
				break;
            // 용병 변경 마다 호출
            case eEVT_BATTLE.UI_MERCENARY_DATA_CHANAGE: {
                // value0_ is the slot order and value1_ the object, or null to clear the slot.
                // Soldier data is read at order minus one, so slot 1 uses entry 0.
                ushort order_ = Convert.ToUInt16(value0_);
                if (value1_ == null) {
                    MemBattleUI.ClearMyTeamData(order_);
                    break;
                }
                CZoneBattle obj = value1_ as CZoneBattle;
                CBaseObject data = obj.MemObjectData as CBaseObject;
                CSoldierDataBase soldierData = cRegistSoldier.GetInstance.GetData(order_ - 1);
                SetTeamUI(eBattleTeam.MY, order_, (int)soldierData.mercenaryBase_.MemTextureNumber, data.MemID, soldierData.level, soldierData.mercenaryBase_.MemRank, soldierData.enchant_, soldierData.mercenaryBase_.MemGeneralAttack, soldierData.mercenaryBase_.MemIncreaseAct);
                    for (ushort skillindex = 0; skillindex < soldierData.mercenaryBase_.MemSkillList.Count; ++skillindex) {
                    CSkillData skilldata = COtherXMLParser.GetInstance.GetSkillData(soldierData.mercenaryBase_.MemSkillList[skillindex]);
                    if (skilldata == null)
                        continue;
                    SetTeamSkillUI(eBattleTeam.MY, order_, skillindex, data.MemID, soldierData.mercenaryBase_.MemSkillList[skillindex], skilldata.MemIncreaseactTime, skilldata.MemImageNum);
                }

                if (obj.GetTotalHP() <= 0.0f) {
                    MemBattleUI.DieTarget(eBattleTeam.MY, order_);
                }
            }
            break;
            case eEVT_BATTLE.DUNGEON_PAUSE:
                MemFucUpdateEvent("DungeonPause", null);
                break;
		}
    }

	/// <summary>
	/// Queues an attack turn with skill code 0 for a living unit. Returns false for a dead one so
	/// the caller can move on.
	/// </summary>
	protected bool AutoSkill(CZoneBattle autoChar_) {
		if (autoChar_.GetTotalHP() <= 0) {
			return false;
		}
		MemBattleTurnManager.MemBattleTurnInfo.Add(new CBattleTurnInfoAttack(autoChar_.MemObjectData.MemID, 0));
		return true;
	}

	/// <summary>
	/// Queues an automatic turn for the first living object of the team with the given group and
	/// battle order.
	/// </summary>
	protected void AutoSkill(eBattleTeam team_, int group_, int number_) {
		ArrayList list = AllObjectManager.GetInstance.FindForTeam(team_);
		foreach(CZoneBattle battleobj in list) {
			if (group_ != battleobj.MemGroupNumber) {
				continue;
			}
			if (number_ != battleobj.MemBattleOrder) {
				continue;
			}
			if (!AutoSkill(battleobj)) {
				continue;
			}
			break;
		}
	}
	
	/// <summary>
	/// Acts only when the UI has a swap reserved. It picks the fallen ally with the lowest battle
	/// order, with any MemChangeCharacter already held taking part in the comparison; on a tie, the
	/// later object wins. It then queues the three swap steps. It returns true in every case so it
	/// can sit in the step queue.
	/// </summary>
	private bool CheckMercenaryChange () {
        if (MemBattleUI.GetMercenaryChangeState()
            != CUIBattle.CUISoldierChange.MERCENARY_CHANGE_STATE.MERCENARY_CHANGE_RESERVE) {
			return true;
        }

		foreach (CZoneBattle battleobj in AllObjectManager.GetInstance.MemObjectList.Values) {
            if (battleobj.MemTeam == eBattleTeam.ENEMY)
            {
                continue;
            }
            if (0.0f < battleobj.GetTotalHP())
            {
				continue;
			}
			MemChangeCharacter = MemChangeCharacter == null ? battleobj : 
                MemChangeCharacter.MemBattleOrder < battleobj.MemBattleOrder ?
                MemChangeCharacter : battleobj;
        }
        // 원정대 보조 소몹,보스의 경우 교체 할께 없으니
        if (null == MemChangeCharacter) {
			return true;
        }

		MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(ProgressStartMercenaryChange));
		MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(ProgressUpdateMercenaryChange));
		MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(ProgressOpeningMercenaryChange));

		MemBattleUI.UesdSoldierChange();
		return true;
	}

	/// <summary>
	/// True only when no member of the team has positive HP. An empty team also counts as dead,
	/// because a count of zero matches the empty list.
	/// </summary>
	protected bool CheckDiedTeam(eBattleTeam team_) {
		ArrayList list = AllObjectManager.GetInstance.FindForTeam(team_);
		int count = 0;
		foreach (CZoneBattle battleobj in list) {
            if (0.0f < battleobj.GetTotalHP()) {
                return false;
            }
			++count;
		}
		return (list.Count == count);
	}


	/// <summary>
	/// Net the recive packet.
	/// 용병을 부활 시켜주는 패킷..
	/// </summary>
	/// <returns><c>true</c>, if recive packet was nete, <c>false</c> otherwise.</returns>
	/// <param name="message_">Message.</param>
	public bool NetRecivePacket(ServerModule.CNewMassage message_) {
        // Handles the revival card reply. A nonzero result shows the error popup. Otherwise the
        // loading indicator closes, the returned balance replaces cash (or honor in Tower of
        // Ghosts), and Revival runs. Returns true for this packet type and false for any other.
        PACKET packet = message_.MemPacket;
		switch (packet) {
			case PACKET.X2G_IT_REVIVALCARD_ACK: {
				global::ServerNet.Protocol.Tcp.X2G_IT_REVIVALCARD_ACK result = message_.GetData<ServerNet.Protocol.Tcp.X2G_IT_REVIVALCARD_ACK>();
				if (result.result != 0) {
					CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(result.result), COtherGameTextXml.GetInstance.GetGameTextData(1630), null, ePopUpWhere.NONE, null);
					return true;
				}
                else {
                    CNGUIMngr.GetInstance.CloseSmallLoad();
                    if (!CPlayerManager.GetInstance.MyPlayerData.MemIsPlayTowerOfGhosts)
                    {
                        CPlayerManager.GetInstance.MyPlayerData.SetCashMoney(result.money);
                    }
                    else
                    {
                        CPlayerManager.GetInstance.MyPlayerData.SetHonor(result.money);
                    }
                    Revival();

                    return true;
				}
			}
		}
        return false;
	}

    /// <summary>
    /// Starts the special on the UI and camera, then dispatches ATTACK_SPECIAL so the allies fire
    /// at the stored target.
    /// </summary>
    protected virtual void PlaySpecialSkill() {
		MemBattleUI.StartSpecialSkill();
        CBattleWorkCamMngr.GetInstance.SpecialSkillCamera(MemBattleTurnManager.MemSpecialSkillTarget);
	    EvtRecvMessage(eEVT_BATTLE.ATTACK_SPECIAL, MemBattleTurnManager.MemSpecialSkillTarget, null, null);
	}

    /// <summary>
    /// Resets the special-skill state and resumes the turn gauges.
    /// </summary>
    protected virtual void EndSpecialSkill() {
		RemainTurnAll();
		MemBattleUI.EndSpecialSkill();
		MemSpecialAttackerCount = 0;
		MemBattleTurnManager.ClearSpecialSkill();

    }

	#region UI START EFFECT
	/// <summary>
	/// Ref Monster List
	/// All Obeject manager Add Monster List
	/// Ref AllObject list~
	/// ref :: Create Object 
	/// </summary>
	protected void AddUpdateMonster(Dictionary<int, CZoneBattleMonster> dic_, bool bossflag_)
    {
		// Boss waves register only key 0, and other waves register keys 1 through 4. A non-boss
		// wave therefore needs all four of those keys in the dictionary, or indexing throws
		// KeyNotFoundException.
		if (bossflag_)
		{
			AllObjectManager.GetInstance.UpdateObject(dic_[0]);
		}
		else
		{
			for (int i = 1; i < 5; i++)
			{
				AllObjectManager.GetInstance.UpdateObject(dic_[i]);
			}
		}
		// Sent with the current special target; when none is armed, the ATTACK_SPECIAL case stops
		// at its null check.
		EvtRecvMessage(eEVT_BATTLE.ATTACK_SPECIAL, MemBattleTurnManager.MemSpecialSkillTarget, null, null);
    }

	/// <summary>
	/// Progresss the create boss monster.
	/// 보스몹만 따로 생성.
	/// 출현 시 Boss모드 F OFF.
	/// </summary>
	protected bool ProgressCreateBossMonster()
    {
        // Spawns objects the same way as ProgressCreateMonster. In addition, each child whose name
        // contains _charbase is handed to the CBossStartDirect on the DirectCamera object, with
        // the name text before the first underscore as the boss name. For example, a child named
        // golem_charbase gives golem.
        foreach (CZoneBattle battleobj in AllObjectManager.GetInstance.MemObjectList.Values)
        {
			if (!battleobj.CreateObject())
			{
			    continue;
			}

			UnityEngine.Object Prefab = Resources.Load("Effect/00.Prefabs_all/09. Battle/hfx-common-spawn01");
			if(Prefab != null)
			{
                GameObject Eff = GameObject.Instantiate(Prefab) as GameObject;
			    Eff.transform.parent = battleobj.MemGameObject.transform;
			    Eff.transform.localPosition = Vector3.zero;
			    Eff.transform.localScale = Eff.transform.localScale;
			}

			foreach (Transform childTrans in battleobj.MemGameObject.GetComponentsInChildren<Transform>()) 
			{
			    childTrans.gameObject.layer = LayerMask.NameToLayer("Monster");
			}

		    GameObject Base = null;
		    for (int i = 0; i < battleobj.MemGameObject.transform.childCount; ++i)
		    {
                if (battleobj.MemGameObject.transform.GetChild(i).name.Contains("_charbase"))
                {
                    Base = battleobj.MemGameObject.transform.GetChild(i).gameObject;
                    CBossStartDirect bossDirect = GameObject.Find("DirectCamera").GetComponent<CBossStartDirect>();
                    if (null != bossDirect)
                    {
                        string[] letters = Base.name.Split('_');
                        bossDirect.MemBossName = letters[0];
                        bossDirect.ObjectSetting(Base);
                    }
                }
            }

			++MemEnemyCount;
		}
        return true;
	}

    /// <summary>
    /// Advances the camera direction on every poll and releases it on the poll that sees MemEndFlag
    /// set.
    /// </summary>
    private bool BossCameraDirection()
    {
        CCameraDirection.GetInstace.DirectionStart();
        if (CCameraDirection.GetInstace.MemEndFlag)
        {
            CCameraDirection.GetInstace.Release();
            return true;
        }

        return false;
    }

    /// <summary>
    /// 나머지 몬스터 추가
    /// </summary>
    protected bool ProgressAddMonster()
    {
        // Registers the monsters at keys 1 to 3 in one call and returns true at key 3, so a boss
        // wave is expected to carry exactly three other monsters.
        for (int i = 1; i < 4; i++)
        {
            AllObjectManager.GetInstance.UpdateObject(MemMonsterList[i]);
			if (i == 3)
			{
				return true;
			}
        }
		return false;
    }
	/// <summary>
	/// Forces every living non-boss monster to zero HP with the Die animation; the boss is left to
	/// its own death handling.
	/// </summary>
	private bool AllMonsterDie()
	{
		foreach (CZoneBattleMonster battleobj in MemMonsterList.Values)
		{
			if (battleobj.MemIsBoss == 1)
			{
                continue;
            }
			if (battleobj.GetTotalHP() <= 0)
			{
				continue;
			}
			battleobj.SetTotalHP(0);				
			battleobj.PlayAnimation("Die");
			battleobj.Died();
		}
		return true;
	}

	/// <summary>
	/// Ends the UI battle.
	/// 배틀 끝낼때 스테이터스는 끄고 넘오서야함(타이머 이슈)
	/// </summary>
	public void EndUIBattle() {
		// Hides the ID anchor of each ally, then the victory panel.
		ArrayList list = AllObjectManager.GetInstance.FindForTeam(eBattleTeam.MY);
		if (list != null) {
			foreach (CZoneBattle battleobj in list) {
				if (battleobj == null) {
					continue;
				}
				battleobj.OffUIDummyID();
			}
		}
		MemBattleUI.HideWin();
	}
    /// <summary>
    /// Clones the current camera, calls EffectOnOff(true) and attaches the boss start cinematic to
    /// the clone. StartDirectReady later reverses the effect call.
    /// </summary>
    protected bool BossStartDirectAddComponent()
    {
		// 카메라 정보 + 보스 컴포넌트
		GameObject directobj = (GameObject)GameObject.Instantiate(CGameCameraManager.GetInstance.MemCurrentCamera.gameObject);
		if (null != directobj)
		{
			EffectOnOff(true);
			directobj.AddComponent<CBossStartDirect>();
            return true;
        }
        return false;
    }
    /// <summary>
    /// Polls the DirectCamera object. The first time its UI start flag is set, the battle UI gets
    /// the START hide state and the flag is cleared so this happens once. When the cinematic ends,
    /// the UI gets END and the step finishes.
    /// </summary>
    protected bool StartDirectReady()
    {
        GameObject directObj = GameObject.Find("DirectCamera");
        if (null != directObj)
        {
            if (directObj.GetComponent<CBossStartDirect>().MemUiStartFlag)
            {
                BossStartDirect(eBattleUiHide.START);
                directObj.GetComponent<CBossStartDirect>().MemUiStartFlag = false;
            }
            if (directObj.GetComponent<CBossStartDirect>().MemDirectEnd)
            {
                BossStartDirect(eBattleUiHide.END);
                EffectOnOff(false);
                return true;
            }
        }
        return false;
    }
	
    /// <summary>
    /// Finishes when the DieCamera object's cinematic reports its end, and keeps waiting while that
    /// object is absent.
    /// </summary>
    protected bool DieDirectReady()
    {
        GameObject directObj = GameObject.Find("DieCamera");
        if (null != directObj)
        {
            return directObj.GetComponent<CBossDieDirect>().MemDirectEnd;
        }
        return false;
    }

    public void BossStartDirect(eBattleUiHide state_)
	{
        MemBattleUI.BossDirect(state_);
    }

    public void EffectOnOff(bool tf_)
    {
        MemBattleUI.EffectOff(tf_);
    }
	#endregion

    /// <summary>
    /// Asks the server to spend a revival card, with pack code 2 in Tower of Ghosts and 1
    /// otherwise. The reply arrives in NetRecivePacket, which calls Revival.
    /// </summary>
    public void OkRevivalBattle(GameObject obj_, object data_) {
        CNGUIMngr.GetInstance.OpenSmallLoad();
		int cardpackcode = CPlayerManager.GetInstance.MyPlayerData.MemIsPlayTowerOfGhosts ? 2 : 1;
		AsyncSocketSampleApp.FrmClient.GetInstance.OnSendRevivalCard((byte)cardpackcode);
    }

    /// <summary>
    /// Undoes any mercenary swap, restores the fallen unit under its key, revives the ally team and
    /// restarts their gauges. It then reapplies passives, resumes turns and closes the window.
    /// </summary>
    public void Revival() {

        CSoundPlayerManager.GetInstance.OneShotPlay("ETC_1115");

        // The fallen unit takes the replacement's current position and facing before the
        // replacement is removed and destroyed.
        if (MemNewCharacter != null) {
			MemChangeCharacter.MemCurrentPosition = MemNewCharacter.MemCurrentPosition;
			MemChangeCharacter.MemForward = MemNewCharacter.MemForward;
			MemChangeCharacter.MemGameObject.transform.position = MemNewCharacter.MemGameObject.transform.position;
			MemChangeCharacter.MemGameObject.transform.forward = MemNewCharacter.MemGameObject.transform.forward;
            AllObjectManager.GetInstance.MemObjectList.Remove(MemNewCharacter.MemObjectData.MemID);
            MemNewCharacter.DestroyObject();
            MemNewCharacter = null;
        }

		// Picks the key under which the unit returns: its object ID for the player character or a
		// summoner, otherwise its battle order, with its UI slot cleared. Only the player
		// character shows the two chosen skills.
		if (MemChangeCharacter != null) {
			ulong dataKey = 0;
			if (MemChangeCharacter is CZoneBattleMyChar) {
				dataKey = MemChangeCharacter.MemObjectData.MemID;
                CGameCameraManager.GetInstance.MemCurrentCamera.GetComponent<CCameraZoom>().MemTarget = MemChangeCharacter.MemGameObject;

                CCharacterData charData = COtherXMLParser.GetInstance.GetCharacterData(MemChangeCharacter.MemObjectData.MemObjectCode);
				if (charData != null) {
					SetTeamUI(eBattleTeam.MY, MemChangeCharacter.MemBattleOrder, charData.MemSmallUINumber, MemChangeCharacter.MemObjectData.MemID, MemChangeCharacter.MemObjectData.MemLevel, eMercenartRank.NONE, 0, charData.MemGeneralSkill, charData.MemPuIncreaseAct);
					for (ushort skillindex = 0; skillindex < 2; ++skillindex) {
						CSkillData skilldata = CGUIInventoryMngr.GetInstance.GetChoiceSkillData(skillindex);
						if (skilldata == null)
							continue;

						SetTeamSkillUI(eBattleTeam.MY, MemChangeCharacter.MemBattleOrder, skillindex, MemChangeCharacter.MemObjectData.MemID, (ushort)skilldata.MemSkillCode, skilldata.MemIncreaseactTime, skilldata.MemImageNum);
					}
				}
			}
			else {
				CSummoner summoner = MemChangeCharacter.MemObjectData as CSummoner;
				if (summoner != null) {
					dataKey = MemChangeCharacter.MemObjectData.MemID;
					CMercenaryBase merData = COtherXMLParser.GetInstance.GetMercenaryData(MemChangeCharacter.MemObjectData.MemObjectCode);
					if (merData != null) {
						SetTeamUI(eBattleTeam.MY, MemChangeCharacter.MemBattleOrder, (int)merData.MemTextureNumber, summoner.MemID, summoner.MemLevel, merData.MemRank, summoner.MemEnchant, merData.MemGeneralAttack, merData.MemIncreaseAct);
						for (ushort skillindex = 0; skillindex < merData.MemSkillList.Count; ++skillindex) {
							CSkillData skilldata = COtherXMLParser.GetInstance.GetSkillData(merData.MemSkillList[skillindex]);
							if (skilldata == null)
								continue;
							SetTeamSkillUI(eBattleTeam.MY, MemChangeCharacter.MemBattleOrder, skillindex, summoner.MemID, merData.MemSkillList[skillindex], skilldata.MemIncreaseactTime, skilldata.MemImageNum);
						}
					}
				}
				else {
					//UI 초기화
					dataKey = MemChangeCharacter.MemBattleOrder;
					MemBattleUI.ClearMyTeamData(MemChangeCharacter.MemBattleOrder);
				}
			}
			
            MemChangeCharacter.MemGameObject.SetActive(true);
			MemChangeCharacter.OnUIDummyID();
            AllObjectManager.GetInstance.MemObjectList.Add(dataKey, MemChangeCharacter);
			MemChangeCharacter = null;
		}

        // Starting offsets are shuffled among the first count entries, where count is the team
        // size minus one, and then indexed by battle order. For example, an ally in slot 2 whose
        // gauge is not yet full starts from whichever offset sits at index 2.
        ArrayList updateList = AllObjectManager.GetInstance.FindForTeam(eBattleTeam.MY);
        float[] timerandom = new float[] { 0.0f, 0.25f, 0.50f, 0.75f };
    	CompStartActionTurn(ref timerandom, updateList.Count - 1);
        foreach (CZoneBattle battleobj in updateList)
        {
            if (battleobj == null)
            {
                continue;
            }
			if (!battleobj.Revival ()) {
				continue;
			}
            if (!battleobj.MemIsFullActionTime)
            {
                battleobj.StartIncreaseAct(timerandom[battleobj.MemBattleOrder]);
            }

			// The UI bar position is the current time over the total, capped at the total; for
			// example, 1.5 of 3 seconds gives 0.5.
			float result = Mathf.Min(battleobj.MemAction.TotalDate, battleobj.MemActCurrentTime / battleobj.MemAction.TotalDate);
	        MemBattleUI.Revival(battleobj.MemBattleOrder, battleobj.IsFullActionTime(), result);
        }
        foreach (CZoneBattle battleobj in updateList)
        {
            if (battleobj.GetTotalHP() <= 0)
            {
                continue;
            }
			SetMyPassiveData(battleobj);
	    }

		RemainTurnAll();

        MemRevivalWin.Close();
    }

    /// <summary>
    /// Declining revival ends the battle as a loss; IsWIN was already set false when the team fell.
    /// </summary>
    public void CancleRevival(GameObject obj_, object data_) {
		EndBattle();
        MemRevivalWin.Close();
    }

	/// <summary>
	/// Pauses the gauges and queues the end: wait for deaths and actions to settle, zoom the camera
	/// out, then report BattleEnd. The zoom-out is skipped in Tower of Ghosts or without a zoom
	/// component.
	/// </summary>
	private void EndBattle() {
        PauseTurnAll();
		CCameraZoom zoom = CGameCameraManager.GetInstance.MemCurrentCamera.GetComponent<CCameraZoom>();
        MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(ProgressEnging));
		if (zoom != null && !CPlayerManager.GetInstance.MyPlayerData.MemIsPlayTowerOfGhosts)
		{
			MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(zoom.StartBattleCameraOff));
			MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(zoom.UpdateBattleCameraOff));
		}
		MemFucActionList.AddNewFunList(new CFucActionList.FUC_ACTION(ProgressEnd));
	}

	/// <summary>
	/// Returns the live list for a team and group, or null if ProgressSetting filed nobody there.
	/// </summary>
	protected ArrayList GetTeamList(eBattleTeam team_, int groub_) {
		if (!MemTeamList.ContainsKey(team_)) {
			return null;
		}
		if (!MemTeamList[team_].ContainsKey(groub_)) {
			return null;
		}
		return MemTeamList[team_][groub_];
	}

	/// <summary>
	/// Applies a unit's own passives with its ID as the source, so DeletePassiveSkill can remove
	/// them when the unit dies or leaves. ALL scope here means the unit itself. Other scopes pick a
	/// side relative to the unit's team: MYTEAM keeps its side and anything else flips it. The ally
	/// side comes from the unit's own group in MemTeamList, the enemy side from the cached group-0
	/// enemy list.
	/// </summary>
	private void SetMyPassiveData(CZoneBattle passivechar_)
	{
		for (int i = 0; i < passivechar_.MemMyPassiveSkillList.Count; i++)
		{
			CPassiveSkill passiveSkill = passivechar_.MemMyPassiveSkillList[i] as CPassiveSkill;
			if (passiveSkill == null)
			{
				continue;
			}
			if (passiveSkill.MemTargetScope == CPassiveSkill.eTargetScope.ALL) {
				passivechar_.AddPassiveSkill(passivechar_.MemObjectData.MemID, passiveSkill);
			}
			else {
				eBattleTeam team = eBattleTeam.MY;
				if (passiveSkill.MemTargetTeam == CPassiveSkill.eTargetTeam.MYTEAM) {
					team = (passivechar_.MemTeam == eBattleTeam.MY ? eBattleTeam.MY : eBattleTeam.ENEMY);
				}
				else {
					team = (passivechar_.MemTeam == eBattleTeam.MY ? eBattleTeam.ENEMY : eBattleTeam.MY);
				}
				if (team == eBattleTeam.MY) {
					for (int j = 0; j < MemTeamList[team][passivechar_.MemGroupNumber].Count; j++) {
						CZoneBattle battleChar = MemTeamList[team][passivechar_.MemGroupNumber][j] as CZoneBattle;
						if (battleChar == null) {
							continue;
						}
						if (battleChar.GetTotalHP() <= 0) {
							continue;
						}
						if (battleChar.MemObjectData == null) {
							continue;
						}
						battleChar.AddPassiveSkill(passivechar_.MemObjectData.MemID, passiveSkill);
					}
				}
                else
                {
                    // Without an enemy list the method returns, so passives later in this unit's
                    // list are not applied either.
                    if (MemEnemyTeamList == null)
                    {
                        return;
                    }
                    for (int j = 0; j < MemEnemyTeamList.Count; j++)
                    {
                        CZoneBattle battleChar = MemEnemyTeamList[j] as CZoneBattle;
                        if (battleChar == null)
                        {
                            continue;
                        }
                        if (battleChar.GetTotalHP() <= 0)
                        {
                            continue;
                        }
                        if (battleChar.MemObjectData == null)
                        {
                            continue;
                        }
                        battleChar.AddPassiveSkill(passivechar_.MemObjectData.MemID, passiveSkill);
                    }
                }
			}
		}
	}

    /// <summary>
    /// The pause flag only gates UpdateActionTurnTime; cooldowns and queued actions continue.
    /// </summary>
    protected void PauseTurnAll() {
        this.MemIsPause = true;
    }

    protected void RemainTurnAll() {
        this.MemIsPause = false;
    }

    protected bool IsPauseTurnAll() {
        return this.MemIsPause;
    }

    float GetStartActionTurnRandom() {
        float[] arr = new float[] { 0.0f, 0.25f, 0.50f, 0.75f };
        int randomIndex = UnityEngine.Random.Range(0, arr.Length - 1);
        return arr[randomIndex];
    }

    /// <summary>
    /// Performs five random swaps among indices 0 to count minus one, since integer Random.Range
    /// excludes its upper bound. For example, count 3 shuffles the first three offsets and leaves
    /// index 3 in place. A count of 0 or 1 leaves the array unchanged.
    /// </summary>
    void CompStartActionTurn(ref float[] randomtimelist_, int count) {
        int compcount = 5;
        int originindex = 0;
        int randomindex = 0;
        float tempfloat = 0;
        while (0 < compcount--) {
            originindex = UnityEngine.Random.Range(0, count);
            randomindex = UnityEngine.Random.Range(0, count);
            tempfloat = randomtimelist_[originindex];
            randomtimelist_[originindex] = randomtimelist_[randomindex];
            randomtimelist_[randomindex] = tempfloat;
        }
    }

    /// <summary>
    /// Gives each team member one of four starting offsets so their gauges start at different
    /// points. After the partial shuffle, all four entries are shuffled again, then member i takes
    /// entry i. Members without object data are skipped.
    /// </summary>
    protected void StartActionTurn(ArrayList teamlist_, bool isUiTurnOn_) {
        // 초기 순서
		float[] timerandom = new float[] {0.0f, 0.25f, 0.50f, 0.75f};
		CompStartActionTurn(ref timerandom, teamlist_.Count - 1);
        for (int i = 0; i < 4; i++) {
            int randomIndexValue = UnityEngine.Random.Range(0, timerandom.Length);
            float tempFloat = timerandom[randomIndexValue];
            timerandom[randomIndexValue] = timerandom[i];
            timerandom[i] = tempFloat;
        }
        for (int i = 0; i < teamlist_.Count; i++)
        {
            CZoneBattle battleChar = teamlist_[i] as CZoneBattle;
			if (battleChar.MemObjectData == null) continue;
            battleChar.StartIncreaseAct(timerandom[i]);
            if (isUiTurnOn_) {
                MemBattleUI.OpenTurnMemberIcon(battleChar.MemTeam, battleChar.MemBattleOrder);
            }
        }
    }

    /// <summary>
    /// Fills each eligible unit's gauge by frame time. Nothing fills while paused, and dead, frozen
    /// or stunned units, or units with MemIsPauseActionTime set, are skipped. A full gauge resets
    /// to 0 and is flagged full and paused until its action is handled. It then either queues an
    /// automatic turn (enemies, auto mode and rank battles) or shows the manual skill list.
    /// </summary>
    protected virtual void UpdateActionTurnTime() {
        if (this.MemIsPause) {
            return;
        }

        foreach (CZoneBattle battleobj in AllObjectManager.GetInstance.MemObjectList.Values)
        {
			if (battleobj.MemObjectData == null)
            {
                continue;
            }
            if (battleobj.GetTotalHP() <= 0)
            {
                continue;
            }
            if (battleobj.MemIsPauseActionTime)
            {
                continue;
            }
            if (battleobj.GetBuffState(eBATTLE_BUFF.FREEZING))
            {
                continue;
            }
            if (battleobj.GetBuffState(eBATTLE_BUFF.STUN))
            {
                continue;
            }
			battleobj.MemActCurrentTime += Time.deltaTime;

            // The ratio of elapsed to total time goes to the UI turn bar; for example, TotalDate 4
            // with 1 second elapsed gives 0.25. It is computed before the reset below, so a unit
            // that just filled reports about 1.
            float result = Mathf.Min(battleobj.MemAction.TotalDate, battleobj.MemActCurrentTime / battleobj.MemAction.TotalDate);
            if (battleobj.MemAction.TotalDate <= battleobj.MemActCurrentTime)
            {
                battleobj.MemActCurrentTime = 0;
                battleobj.MemIsFullActionTime = true;
                battleobj.MemIsPauseActionTime = true;

                switch (battleobj.MemTeam)
                {
                    case eBattleTeam.MY:
                        if (CPlayerManager.GetInstance.MemIsAuto || this is CBattleRankManager) {
                            AutoSkill(battleobj.MemTeam, battleobj.MemGroupNumber, battleobj.MemBattleOrder);
							MemBattleUI.AutoTurnResultOnChar(battleobj.MemBattleOrder);
                        }
                        else {
							MemBattleUI.TurnResultOnSkillList(battleobj.MemTeam, battleobj.MemBattleOrder);
							MemBattleUI.TurnResultOnChar(battleobj.MemTeam, battleobj.MemBattleOrder);
						}
                        break;
                    case eBattleTeam.ENEMY:
                        AutoSkill(battleobj.MemTeam, battleobj.MemGroupNumber, battleobj.MemBattleOrder);
                        MemBattleUI.TurnResultOnChar(battleobj.MemTeam, battleobj.MemBattleOrder);
                        break;
                }
                // 턴 on
				battleobj.TurnOnUIBattleOrder();
                MemBattleUI.StartAniTurnEnding(battleobj.MemTeam, battleobj.MemBattleOrder);
            }
            MemBattleUI.SetUITurnPositonX(battleobj.MemTeam, battleobj.MemBattleOrder, result);
        }
    }

    /// <summary>
    /// Cooldown timers run for every living unit with data. A skill that cannot be used yet accrues
    /// frame time until MemTimeMax, then becomes usable and its timer returns to 0. For example, a
    /// 3-second cooldown frees the skill on the first frame at or past 3 seconds.
    /// </summary>
    protected void UpdateSkillCoolTime() {
        foreach (CZoneBattle battleobj in AllObjectManager.GetInstance.MemObjectList.Values) {
            if (battleobj == null) {
                continue;
            }
            if (battleobj.MemObjectData == null) {
                continue;
            }
            if (battleobj.GetTotalHP() <= 0) {
                continue;
            }
            for (int i = 0; i < battleobj.MemSkillList.Count; i++) {
                CZoneBattle.CBattleObjentSkillData skillData = battleobj.MemSkillList[i] as CZoneBattle.CBattleObjentSkillData;
                if (skillData.MemIsCanUse) {
                    continue;
                }
                // 스킬 온
                skillData.MemTime += Time.deltaTime;
                if (skillData.MemTimeMax <= skillData.MemTime) {
                    skillData.MemTime = 0.0f;
                    skillData.MemIsCanUse = true;
                }
            }
        }
    }

    #endregion

	/// <summary>
	/// Pairs a passive with the team it targets; both fields are private and set only by the
	/// constructor.
	/// </summary>
	private class CPassiveData
	{
        private eBattleTeam MemTargetTeam;
		private CPassiveSkill MemPassiveData;


        public CPassiveData(eBattleTeam team_, CPassiveSkill passive_)
		{
			this.MemPassiveData = passive_;
			this.MemTargetTeam = team_;
		}
	}
}

}
