/*
 * Represents one combatant in a battle: its team and order, HP and stat blocks, skill and passive
 * lists, buff state, and the HP bar, target arrow and order number that follow its model on
 * screen. Each frame Update runs the head of a queue of battle actions until that action reports
 * it is done, advances a timed linear move, updates the buff manager and steps a
 * brighten-then-fade shine on the model's materials. LateUpdate then places the UI from the dummy
 * transform. Attacks are queued by looking up skill data and enqueueing a short or long attack
 * action. Damage over time passes through barrier entries before HP and raises damage or death
 * events through the static event. Died, Clear and DestroyObject reset progressively more state,
 * and after DestroyObject the nulled collections make most methods unusable.
 */
namespace ObleBex
{
	using UnityEngine;
	using System.Collections;
	using System.Collections.Generic;

	public class CZoneBattle : CZoneObject
	{
		/// <summary>
		/// Static, so it is shared by every instance; EvtRecvMessage and CompDotDamage invoke it
		/// with no null check, so a handler must be attached before any damage or message is sent.
		/// </summary>
		public static event CBattleManager.FucEvtRecvMessage MemEvtRecvMessage;

		/// <summary>
		/// Also seeds MemMoveDestTime in the constructor, so front and back moves last 0.2 seconds
		/// unless StartMove with a speed has replaced that duration.
		/// </summary>
		private const float MemHpBarPos = 0.2f;
		private const float MemArrowPos = 1.0f;
		/// <summary>
		/// The same 0.8 serves as the peak brightness factor in UpdateShiny, the HP ratio threshold
		/// in IsCheckCompHpAndOldDamage and the scale factor for the ground effects.
		/// </summary>
		private const float MemShinyDestValue = 0.8f;
		/// <summary>
		/// Dim grey that TurnOffUIBattleOrder puts on the order number; TurnOnUIBattleOrder
		/// restores white.
		/// </summary>
		private Color MemColorTurnOff = new Color(0.4f, 0.4f, 0.4f);
		public eBattleTeam	MemTeam;			// 본인 팀
		public int			MemGroupNumber;		// 1팀시 같은팀 무리
		public ushort		MemBattleOrder;		// 팀에따른 순서(UI표시)
		public uint			MemJobCode;			// 직업코드(본인)
		/// <summary>
		/// Stays null until AddBattleHpBarObj builds it, and every user checks for null first.
		/// </summary>
		protected CHpBarObject	MemHpBarObject;		// HP바 오브젝트
		/// <summary>
		/// Built by AddTargetArrow and kept hidden until PlayTargetArrow or PlayNoTargetArrow shows
		/// it.
		/// </summary>
		private GameObject	MemTargetArrow;		// 타겟화살표
		public float		MemRunDistance;		// 달려가는 거리
		protected UIImagesIcon	MemUIBattleOrder;	// UI Battle Order Number

		/// <summary>
		/// Only the head action is updated each frame, and it leaves the queue when its Update
		/// returns false, so actions run one at a time in the order they were enqueued.
		/// </summary>
		private Queue<IBattleAction>	MemActionList;		// 캐릭터 행동들

		public GameObject	MemModeling;
		public GameObject	MemReadyGround;
		public GameObject	MemAttackGround;
		public Collider		MemBoxCollider;
		/// <summary>
		/// While this is zero, IsCheckCompHpAndOldDamage always returns false; Died sets it back to
		/// zero.
		/// </summary>
		private int			MemIsTargetedCount;

		private CBattleBuffMgr					MemBuffMgr;			// 현재 걸린 버프 매니저
		/// <summary>
		/// Keyed by buff base name; the constructor seeds every known name as false and
		/// ClearBuffStateList sets them all false again.
		/// </summary>
		private Dictionary<string, bool>		MemBuffStateList;	// 버프 상태 리스트

		public ArrayList						MemMyPassiveSkillList;	// 본인에게 적용될 패시브 스킬
		public ArrayList						MemPassiveSkillList;		// 패시브 스킬 리스트
		public ushort							MemGeneralAttack;			// 일반 공격

		// 선택할 스킬 리스트
		public class CBattleObjentSkillData
		{
			// 스킬 사용 가능여부
			public bool MemIsCanUse;
			// 스킬 액션 시간
			public float MemTime;
			/// <summary>
			/// Set from the skill's increase-act time, while MemTime always starts at zero.
			/// </summary>
			public float MemTimeMax;
			// 스킬 코드
			public ushort MemCode;
			// 스킬 확률
			public ushort MemProb;

			/// <summary>
			/// Convert.ToUInt16 throws if the skill code or success probability falls outside 0 to
			/// 65535. MemProb is later compared against a roll of 0 to 99 in GetSelectSkill, so a
			/// probability of 0 still passes on one roll in a hundred.
			/// </summary>
			public CBattleObjentSkillData(CSkillData skilldata_)
			{
				MemIsCanUse = true;
				MemCode		= System.Convert.ToUInt16(skilldata_.MemSkillCode);
				MemProb		= System.Convert.ToUInt16(skilldata_.MemProbSucesee);
				MemTime		= 0f;
				MemTimeMax	= skilldata_.MemIncreaseactTime;
			}

			/// <summary>
			/// Builds the same entry from raw values, with MemTime starting at zero and the skill
			/// usable.
			/// </summary>
			public CBattleObjentSkillData(ushort skillcode_, ushort prob_, float timemax_)
			{
				MemIsCanUse	= true;
				MemCode		= skillcode_;
				MemProb		= prob_;
				MemTime		= 0f;
				MemTimeMax	= timemax_;
			}
		}
		// 가지고 있는 스킬 목록
		public ArrayList						MemSkillList;		// 스킬 리스트

		public float							MemScaleSize;
		public float							MemWidthSize;

		/// <summary>
		/// MemOldTotalDamageMin and MemOldTotalDamageMax bound the HP ratio in
		/// IsCheckCompHpAndOldDamage, and Died sets both to zero.
		/// </summary>
		public float							MemOldTotalDamageMin;
		public float							MemOldTotalDamageMax;
		private int								MemAttackGroundCnt;

		// 반짝임
		private int								MemState;
		/// <summary>
		/// The shine state in MemState is 0 while brightening, 1 while fading, 2 when finishing,
		/// and -1 when idle after ReleaseShiny; MemShinyTime counts seconds within the current
		/// phase.
		/// </summary>
		private float							MemShinyTime;
		private float							MemDestTime;
		private Color							MemShinyColor;
		private float							MemStartShininess;

		// 이동
		private float							MemMoveDestTime;
		/// <summary>
		/// Update calls UpdateMove only in state 1. State 2, set by StartMove, is advanced only by
		/// UpdateDungeonMove, which runs for any non-zero state.
		/// </summary>
		protected int							MemMoveState;
		/// <summary>
		/// In UpdateMove this accumulates elapsed seconds rather than distance; UpdateDungeonMove
		/// uses MemRunDistance for distance instead.
		/// </summary>
		private float							MemMoveDistance;
		protected Vector3						MemStartPosition;
		protected Vector3						MemDestPosition;
		/// <summary>
		/// In UpdateDungeonMove, MemA is an offset added to the start point's z while MemIsA is
		/// set, and MemATime grows at 16 per second until it reaches MemA; at the value of 10 set
		/// by StartLateMove that takes 0.625 seconds.
		/// </summary>
		protected bool							MemIsA;
		protected float							MemA;
		protected float							MemATime;

		public int								IsTargetedCount
		{
			get { return MemIsTargetedCount; }
			set { MemIsTargetedCount = value; }
		}

		/// <summary>
		/// Returns true only while at least one attacker targets this object and (HP - min) / (max
		/// - min) is below 0.8. For example, min 100, max 300 and HP 250 give 150 / 200 = 0.75, so
		/// the result is true; HP 300 gives 1.0, so it is false.
		/// </summary>
		public bool IsCheckCompHpAndOldDamage()
		{
			if (MemIsTargetedCount == 0)
			{
				return false;
			}

			float resultdamage = Mathf.Max(MemOldTotalDamageMin, (MemOldTotalDamageMax - MemOldTotalDamageMin));

			if((((GetTotalHP() - MemOldTotalDamageMin) / (MemOldTotalDamageMax - MemOldTotalDamageMin)) < MemShinyDestValue))

			{
				return true;
			}

			return false;
		}


		/// <summary>
		/// The ability blocks are created first because the stat methods and BattleClearAbility
		/// read them without null checks. Action time starts paused until StartIncreaseAct or
		/// PlayIncreaseAct clears the flag.
		/// </summary>
		public CZoneBattle()
		{
			MemAttack = new CZoneBattleAbilityBase();
			MemDefence = new CZoneBattleAbilityBase();
			MemMissProb = new CZoneBattleAbilityBase();
			MemAccracyProb = new CZoneBattleAbilityBase();
			MemAggro = new CZoneBattleAbilityBase();
			MemCriticalMultiple = new CZoneBattleAbilityBase();
			MemCriticalProb = new CZoneBattleAbilityBase();
			MemAction = new CZoneBattleAbilityAction();

			MemIsPauseActionTime = true;
			MemMoveDestTime = MemHpBarPos;
			MemScaleSize = 1.0f;
			
			MemIsPauseActionTime	= true;
			MemGroupNumber			= 0;
			MemModeling				= null;
			MemHpBarObject			= null;
			MemActionList			= new Queue<IBattleAction>();
			MemTargetArrow			= null;
			MemUIBattleOrder		= null;
			MemReadyGround			= null;
			MemAttackGround			= null;
			MemIsTargetedCount		= 0;
			MemBoxCollider			= null;
			
			MemBuffMgr				= new CBattleBuffMgr();
			MemBuffStateList		= new Dictionary<string, bool>();
			MemMyPassiveSkillList	= new ArrayList();
			MemPassiveSkillList		= new ArrayList();
			MemSkillList			= new ArrayList();
			
			// 버프 리스트에 추가, 처음에는 버프가 걸리지 않은 상태
			foreach (CBuffBaseData search in COtherXMLParser.GetInstance.GetBuffBaseDataList())
			{
				// Skipping a name already present keeps a repeated buff name in the parsed list
				// from throwing in Dictionary.Add.
				if (MemBuffStateList.ContainsKey(search.MemBuffBaseName))
				{
					continue;
				}

				MemBuffStateList.Add(search.MemBuffBaseName, false);
			}
		}

		// 이벤트
		protected void EvtRecvMessage(eEVT_BATTLE evt_, object data1_, object data2_)
		{
			// Forwards to the shared static event and always passes null as the fourth argument.
			MemEvtRecvMessage(evt_, data1_, data2_, null);
		}

		// 업데이트
		public override void Update()
		{
			base.Update();

			// 월드보스 때는 쓰지 않는다. 위치는 클라이언트에서 계산하자.
			if (CReconnectManager.GetInstance.MemWorldBoss)
			{
				// In world boss mode the early return skips actions, movement, buffs and shine for
				// this object.
				return;
			}

			// 액션 업데이트
			if ((null != MemActionList) && (0 < MemActionList.Count))
			{
				// Peek leaves the action queued across frames, and it is dequeued only when its
				// own Update returns false.
				IBattleAction action = MemActionList.Peek();
				if (false == action.Update())
				{
					MemActionList.Dequeue();
				}
			}

			// 이동 업데이트
			if (1 == MemMoveState)
			{
				UpdateMove();
			}

			// 버프 매니저 업데이트
			if (null != MemBuffMgr)
			{
				MemBuffMgr.Update();
			}

			// Runs every frame; in the idle state -1 neither phase branch matches and it returns
			// false.
			UpdateShiny();
		}

		/// <summary>
		/// Placing the UI in LateUpdate lets it follow the position that Update has already settled
		/// for this frame.
		/// </summary>
		public override void LateUpdate()
		{
			// UI 위치 업데이트
			UpdateUI();
		}

		// UI위치 업데이트
		public void UpdateUI()
		{
			// Without the dummy transform there is no anchor point, so none of the UI pieces are
			// moved.
			if (null == MemDummyID)
			{
				return;
			}

			// The screen offsets used here (15 for the HP bar, 90 for the arrow, -56/15 for the
			// order number) match those used when each piece is created, so creation and per-frame
			// placement agree.
			if (null != MemHpBarObject)
			{
				// HP바 위치
				CNickNameManager.GetInstance.ConvertPosToCameraNick(MemHpBarObject.MemObject, MemDummyID.position, new Vector2(0.0f, 15.0f));
				// HP바 업데이트
				MemHpBarObject.Update();
			}

			// 타겟 화살표 위치
			if (null != MemTargetArrow)
			{
				CNickNameManager.GetInstance.ConvertPosToCameraNick(MemTargetArrow, MemDummyID.position, new Vector2(0.0f, 90.0f));
			}

			// 배틀 오더 UI 위치
			if (null != MemUIBattleOrder)
			{
				CNickNameManager.GetInstance.ConvertPosToCameraNick(MemUIBattleOrder.gameObject, MemDummyID.position, new Vector2(-56.0f, 15.0f));
			}
		}

		// 오브젝트 셋팅
		public bool CreateSettingObj(ref GameObject cloneObject_)
		{
			// With no clone nothing is set up and the caller gets false.
			if (null == cloneObject_)
			{
				return false;
			}
			// Gives the model's animation events a back-reference to this combatant.
			AnimationEventKey animationevent = cloneObject_.AddComponent<AnimationEventKey>();
			animationevent.MemData = this;

			MemModeling = cloneObject_;
			// A new parent object named after the battle order, for example "Player3", holds the
			// model, so moving MemGameObject moves the model too.
			MemGameObject = new GameObject("Player" + MemBattleOrder);
			cloneObject_.transform.parent = MemGameObject.transform;
			MemGameObject.transform.position = MemCurrentPosition;
			// A zero vector has no direction, so the default rotation is kept instead.
			if (!MemForward.Equals(Vector3.zero))
			{
				MemGameObject.transform.forward = MemForward;
			}

			MemCreateObjectState = eCreatObjectState.End;

			if (null == MemShadow)
			{
				MemShadow = CLoaderCharacter.GetInstance.AddShadow(MemGameObject);
			}

			// 애니메이션 컴포넌트가 있는지 확인하고 없으면 새로 만들어준다.
			MemAnimationSupport = cloneObject_.GetComponent<AnimationSupport>();
			// An AnimationSupport that is already on the model is reused, and one is added only
			// when it is missing.
			if(null == MemAnimationSupport)
			{
				MemAnimationSupport = cloneObject_.AddComponent<AnimationSupport>();
			}

			MemAnimationSupport.SetWaitOnePlay();

			MemNickOpen = true;

			return true;
		}

		// 마법진 생성
		public virtual void CreateReadyGround()
		{
			// Builds the effect once, parented at the object's origin with zero rotation, scaled
			// by 0.8 and kept hidden until PlayReadyGround is called.
			if (null == MemReadyGround)
			{
				UnityEngine.Object prefabobj = null;
				if (prefabobj != null)
				{
					MemReadyGround = Object.Instantiate(prefabobj) as GameObject;
					if (null != MemReadyGround)
					{
						MemReadyGround.transform.parent = MemGameObject.transform;
						MemReadyGround.transform.localPosition	= Vector3.zero;
						MemReadyGround.transform.localRotation	= Quaternion.Euler(Vector3.zero);
						MemReadyGround.transform.localScale		= (MemReadyGround.transform.localScale) * MemShinyDestValue;
						MemReadyGround.SetActive(false);
					}
				}
			}
		}

		// 공격 마법진 생성
		public virtual void CreateAttackGround()
		{
			// Follows the same pattern as CreateReadyGround, but for the attack effect shown by
			// PlayAttackGround.
			if (null == MemAttackGround)
			{
				UnityEngine.Object prefabobj = null;
				if (prefabobj != null)
				{
					MemAttackGround = Object.Instantiate(prefabobj) as GameObject;
					if (null != MemAttackGround)
					{
						MemAttackGround.transform.parent = MemGameObject.transform;
						MemAttackGround.transform.localPosition	= Vector3.zero;
						MemAttackGround.transform.localRotation	= Quaternion.Euler(Vector3.zero);
						MemAttackGround.transform.localScale		= (MemAttackGround.transform.localScale) * MemShinyDestValue;
						MemAttackGround.SetActive(false);
					}
				}
			}
		}

		// 마법진켜기
		public void PlayReadyGround()
		{
			// Does nothing until CreateReadyGround has produced the effect; the other Play and
			// Stop methods guard the same way.
			if (null == MemReadyGround)
			{
				return;
			}
			MemReadyGround.SetActive(true);
		}

		// 마법진 끄기
		public void StopReadyGround()
		{
			if (null == MemReadyGround)
			{
				return;
			}
			MemReadyGround.SetActive(false);
		}

		// 공격 마법진 켜기
		public void PlayAttackGround()
		{
			if (null == MemAttackGround)
			{
				return;
			}
			MemAttackGround.SetActive(true);
		}

		// 공격 마법진 끄기
		public void StopAttackGround()
		{
			if (null == MemAttackGround)
			{
				return;
			}
			MemAttackGround.SetActive(false);
		}

		// 부활
		public void Revival(float hp_)
		{
			// Sets HP directly without refreshing the HP bar. StartLateMove then plays Run and
			// arms the MemA offset, and UpdateDungeonMove refreshes and shows the HP bar and order
			// number once that offset runs out.
			this.SetTotalHP(hp_);
			if (null != MemModeling)
			{
				MemModeling.SetActive(true);
			}
			if (null != MemShadow)
			{
				MemShadow.SetActive(true);
			}

			ClearBuffStateList();

			StartLateMove();
		}

		/// <summary>
		/// The indexer both resets existing names and adds any name that is missing;
		/// MemBuffStateList is null after DestroyObject, so this must not run after that.
		/// </summary>
		private void ClearBuffStateList()
		{
			foreach (CBuffBaseData search in COtherXMLParser.GetInstance.GetBuffBaseDataList())
			{
				MemBuffStateList[search.MemBuffBaseName] = false;
			}
		}

		// 부활
		public bool Revival()
		{
			// Requires both the HP bar and the order number; without either it returns false and
			// changes nothing.
			if (null == this.MemHpBarObject)
			{
				return false;
			}

			if (null == MemUIBattleOrder)
			{
				return false;
			}

			// Action time resumes only when the gauge is not already full.
			if (false == IsFullActionTime())
			{
				MemIsPauseActionTime = false;
			}
			// Restores full HP, and the bar is filled to max at the same time so the display
			// matches.
			SetTotalHP(GetTotalMaxHP());

			MemHpBarObject.SetHide(false);
			MemHpBarObject.SetValueForFill(GetTotalMaxHP(), GetTotalMaxHP());

			MemUIBattleOrder.gameObject.SetActive(true);
			PlayAnimation("Wait");

			if (null != MemModeling)
			{
				MemModeling.SetActive(true);
			}
			if (null != MemShadow)
			{
				MemShadow.SetActive(true);
			}

			// Spawns a one-off effect parented at the object's origin.
			UnityEngine.Object obj = Resources.Load("Effect/00.Prefabs_all/09. Battle/hfx-common-spawn01");
			if (obj != null)
			{
				GameObject effect = Object.Instantiate(obj) as GameObject;
				effect.transform.parent = MemGameObject.transform;
				effect.transform.localPosition	= Vector3.zero;
				effect.transform.localScale		= effect.transform.localScale;
			}

			ClearBuffStateList();

			return true;
		}

		// 죽음.
		public void Died()
		{
			// Resets action time, targeting and the damage bounds, then hides the UI, effects,
			// collider and shadow without destroying them, so either Revival overload can show
			// them again.
			MemActCurrentTime				= 0.0f;
			MemIsFullActionTime				= false;
			MemIsPauseActionTime			= true;
			this.IsTargetedCount			= 0;
			this.MemOldTotalDamageMin		= 0;
			this.MemOldTotalDamageMax		= 0;
			if (null != this.MemHpBarObject)
			{
				this.MemHpBarObject.SetHide(true);
			}

			if (null != this.MemActionList)
			{
				this.MemActionList.Clear();
			}

			if (null != this.MemTargetArrow)
			{
				this.MemTargetArrow.SetActive(false);
			}

			if (null != this.MemUIBattleOrder)
			{
				this.MemUIBattleOrder.gameObject.SetActive(false);
			}

			if (null != this.MemReadyGround)
			{
				this.MemReadyGround.SetActive(false);
			}

			if (null != this.MemAttackGround)
			{
				this.MemAttackGround.SetActive(false);
			}

			if (null != this.MemBoxCollider)
			{
				this.MemBoxCollider.enabled = false;
			}

			if (null != MemShadow)
			{
				MemShadow.SetActive(false);
			}


			// 케릭터 방어구 버프 회수
			if (null != MemBuffMgr)
			{
				// Removes buffs through the manager before the passives that this object granted
				// are removed from its own list.
				MemBuffMgr.Clear(this);
			}

			// 내게 생긴 패시브 삭제
			DeletePassiveSkill(MemObjectData.MemID);

			// 버프 상태 초기화
			ClearBuffStateList();
		}

		// 액션 클리어
		public virtual void Clear()
		{
			// Unlike Died, this leaves the HP bar and shadow visible and dims the order number
			// rather than hiding it. It also removes every passive, whatever its source, and
			// resets accrued aggro.
			this.MemActCurrentTime		= 0.0f;
			this.MemIsFullActionTime	= false;
			this.MemIsPauseActionTime	= true;

			if (null != this.MemActionList)
			{
				this.MemActionList.Clear();
			}

			if (null != this.MemTargetArrow)
			{
				this.MemTargetArrow.SetActive(false);
			}

			if (null != this.MemReadyGround)
			{
				this.MemReadyGround.SetActive(false);
			}

			if (null != this.MemAttackGround)
			{
				this.MemAttackGround.SetActive(false);
			}

			if (null != this.MemBoxCollider)
			{
				this.MemBoxCollider.enabled = false;
			}

			if (null != MemUIBattleOrder)
			{
				TurnOffUIBattleOrder();
			}

			if (null != MemPassiveSkillList)
			{
				for (int i = 0; i < MemPassiveSkillList.Count; ++i)
				{
					// An entry that is not a CBattlePassiveSkill is skipped here but still removed
					// by the Clear after the loop.
					CBattlePassiveSkill skill = (MemPassiveSkillList[i] as CBattlePassiveSkill);
					if (null == skill)
					{
						continue;
					}


					// Each passive's Delete runs against this object before the list is emptied.
					skill.Delete(this);
					skill = null;
				}
				MemPassiveSkillList.Clear();
			}

			if (null != MemBuffMgr)
			{
				MemBuffMgr.Clear(this);
			}

			BattleClearAbility();

			// 버프 상태 초기화
			ClearBuffStateList();
		}


		// 파괴
		public override bool DestroyObject()
		{
			// Resetting the shine first moves MemState to -1, so later UpdateShiny calls stop
			// touching the materials.
			ReleaseShiny();

			if (null != this.MemHpBarObject)
			{
				this.MemHpBarObject.Destroy();
				this.MemHpBarObject = null;
			}

			if (null != this.MemTargetArrow)
			{
				GameObject.Destroy(MemTargetArrow);
				this.MemTargetArrow = null;
			}

			if (null != MemUIBattleOrder)
			{
				GameObject.Destroy(MemUIBattleOrder.gameObject);
				MemUIBattleOrder = null;
			}

			if (null != MemActionList)
			{
				MemActionList.Clear();
				// Update checks this for null, but IsEmptyActionList and the attack-queueing
				// methods do not, so they cannot be called after destruction.
				MemActionList = null;
			}

			if (null != MemReadyGround)
			{
				GameObject.Destroy(MemReadyGround);
				MemReadyGround = null;
			}

			if (null != MemAttackGround)
			{
				GameObject.Destroy(MemAttackGround);
				MemAttackGround = null;
			}

			if (null != MemBoxCollider)
			{
				// Only the references are dropped here; this method does not destroy the collider
				// or the model.
				MemBoxCollider = null;
			}

			if (null != MemModeling)
			{
				MemModeling = null;
			}

			if (null != MemBuffMgr)
			{
				MemBuffMgr.Release();
				MemBuffMgr = null;
			}

			if (null != MemBuffStateList)
			{
				MemBuffStateList.Clear();
				MemBuffStateList = null;
			}

			if (null != MemMyPassiveSkillList)
			{
				MemMyPassiveSkillList.Clear();
				MemMyPassiveSkillList = null;
			}

			if (null != MemPassiveSkillList)
			{
				MemPassiveSkillList.Clear();
				MemPassiveSkillList = null;
			}

			MemScaleSize = 0f;

			// The base class is torn down last, after the battle-specific state has been released.
			return base.DestroyObject();
		}

		// HpBarObj에 체력 세팅
		public void SetHpBarObjForFill(float changeHp_)
		{
			// Passes the given HP to SetValueForFill; the overload with no arguments below uses
			// SetImmediatelyValueForFill with the current HP instead.
			if (null == this.MemHpBarObject)
			{
				return;
			}
			MemHpBarObject.SetValueForFill(changeHp_, GetTotalMaxHP());
		}

		// HpBarObj에 체력 세팅
		public void SetHpBarObjForFill()
		{
			if (null == this.MemHpBarObject)
			{
				return;
			}
			MemHpBarObject.SetImmediatelyValueForFill(GetTotalHP(), GetTotalMaxHP());
		}

		// HP바 오브젝트 추가
		public void AddBattleHpBarObj()
		{
			// An existing bar is reused: it is unhidden, refreshed and the method returns.
			if (null != this.MemHpBarObject)
			{
				this.MemHpBarObject.SetHide(false);
				this.MemHpBarObject.SetValueForFill(GetTotalHP(), GetTotalMaxHP());
				return;
			}

			// If the prefab is missing, no bar is created and MemHpBarObject stays null.
			UnityEngine.Object obj = CNGUIMngr.GetInstance.LoadPrefab("BattleUIHP");
			if (null == obj)
			{
				return;
			}
			GameObject uiHp = Object.Instantiate(obj) as GameObject;
			// MemDummyID is used unchecked here, so the dummy transform must be set before this is
			// called.
			CNickNameManager.GetInstance.ConvertPosToCameraNick(uiHp, MemDummyID.position, new Vector2(0.0f, 15.0f));

			this.MemHpBarObject = new CHpBarObject(uiHp);
			// The gauge is started with the team, which StartGague receives alongside current and
			// max HP.
			this.MemHpBarObject.StartGague(this.MemTeam, GetTotalHP(), GetTotalMaxHP());
		}

		/// <summary>
		/// Creates the arrow once and then repositions it on every call; it is left at unit scale
		/// and hidden.
		/// </summary>
		public void AddTargetArrow()
		{
			if (null == this.MemTargetArrow)
			{
				UnityEngine.Object resourceloadobj = CNGUIMngr.GetInstance.LoadPrefab("BattleArrow");
				this.MemTargetArrow = Object.Instantiate(resourceloadobj) as GameObject;
			}

			CNickNameManager.GetInstance.ConvertPosToCameraNick(this.MemTargetArrow, MemDummyID.position, new Vector2(0.0f, 90.0f));
			this.MemTargetArrow.transform.localScale = Vector3.one;
			this.MemTargetArrow.SetActive(false);
		}

		/// <summary>
		/// The prefab is chosen by team: ENEMY gets its own number prefab and every other team uses
		/// the user one.
		/// </summary>
		public virtual void AddUIBattleOrder()
		{
			if (null == this.MemUIBattleOrder)
			{
				// 가져와서, 오브젝트에 적용시켜준다.
				if (this.MemTeam == eBattleTeam.ENEMY)
				{
					UnityEngine.Object resourceloadobj = CNGUIMngr.GetInstance.LoadPrefab("BattleNumberEnemy");
					this.MemUIBattleOrder = (Object.Instantiate(resourceloadobj) as GameObject).GetComponent<UIImagesIcon>();
				}
				else
				{
					UnityEngine.Object resourceloadobj = CNGUIMngr.GetInstance.LoadPrefab("BattleNumberUser");
					this.MemUIBattleOrder = (Object.Instantiate(resourceloadobj) as GameObject).GetComponent<UIImagesIcon>();
				}
			}

			// The displayed number icon is selected by this object's battle order.
			this.MemUIBattleOrder.sellectIconNum = MemBattleOrder;
			CNickNameManager.GetInstance.ConvertPosToCameraNick(this.MemUIBattleOrder.gameObject, MemDummyID.position, new Vector2(-56.0f, 15.0f));
			this.MemUIBattleOrder.transform.localScale = Vector3.one;
			// Each call ends with the number dimmed, so TurnOnUIBattleOrder must run to highlight
			// it.
			TurnOffUIBattleOrder();
		}

		// 숫자 UI를 켠다
		public void TurnOnUIBattleOrder()
		{
			// Changes only the tint of the icon and never its visibility.
			if (null == MemUIBattleOrder)
			{
				return;
			}
			MemUIBattleOrder.target.color = Color.white;
		}

		// 숫자 UI를 껐다
		public void TurnOffUIBattleOrder()
		{
			if (null == MemUIBattleOrder)
			{
				return;
			}
			MemUIBattleOrder.target.color = MemColorTurnOff;
		}

		/// <summary>
		/// Shows the HP bar and order number; OffUIDummyID below hides the same two pieces.
		/// </summary>
		public void OnUIDummyID()
		{
			if (MemHpBarObject != null)
			{
				this.MemHpBarObject.SetHide(false);
			}

			if (null != this.MemUIBattleOrder)
			{
				this.MemUIBattleOrder.gameObject.SetActive(true);
			}
		}

		public void OffUIDummyID()
		{
			if (MemHpBarObject != null)
			{
				this.MemHpBarObject.SetHide(true);
			}

			if (null != this.MemUIBattleOrder)
			{
				this.MemUIBattleOrder.gameObject.SetActive(false);
			}
		}
		/// <summary>
		/// Shows the arrow and enables the box collider together; StopTargetArrow disables both.
		/// </summary>
		public void PlayTargetArrow()
		{
			if (null == MemTargetArrow)
			{
				return;
			}

			MemTargetArrow.SetActive(true);

			if (null != MemBoxCollider)
			{
				MemBoxCollider.enabled = true;
			}

			Transform arraw = MemTargetArrow.transform.FindChild("BattleArrow");
			TweenPosition position = arraw.GetComponent<TweenPosition>();
			// Resetting before PlayForward restarts the tween from its start on every call,
			// whereas PlayNoTargetArrow plays in reverse from wherever the tween currently is.
			position.ResetToBeginning();
			position.PlayForward();
			
			UIToggle toggle = arraw.GetComponent<UIToggle>();
			toggle.value = false;
		}
		/// <summary>
		/// Uses the same arrow, but the tween runs in reverse and the toggle is set to true rather
		/// than false.
		/// </summary>
		public void PlayNoTargetArrow()
		{
			if (null == MemTargetArrow)
			{
				return;
			}

			MemTargetArrow.SetActive(true);

			if (null != MemBoxCollider)
			{
				MemBoxCollider.enabled = true;
			}

			Transform arraw = MemTargetArrow.transform.FindChild("BattleArrow");
			TweenPosition position = arraw.GetComponent<TweenPosition>();
			position.PlayReverse();

			UIToggle toggle = arraw.GetComponent<UIToggle>();
			toggle.value = true;
		}
		/// <summary>
		/// Disables the tween component before hiding the arrow, so nothing keeps animating while
		/// it is hidden.
		/// </summary>
		public void StopTargetArrow()
		{
			if (null == MemTargetArrow)
			{
				return;
			}

			TweenPosition position = MemTargetArrow.transform.FindChild("BattleArrow").GetComponent<TweenPosition>();
			position.enabled = false;

			if (null != MemBoxCollider)
			{
				MemBoxCollider.enabled = false;
			}
			MemTargetArrow.SetActive(false);
		}

		// 역시 서버에서 가져온 시간 값. remainTimePer_에 입력하는 값은 행동 시간의 백분율 값. 0~100
		public void StartIncreaseAct(float remaintimePer_)
		{
			// The argument is multiplied straight into TotalDate with no division, so TotalDate 4
			// and an argument of 0.25 give a current time of 1.
			MemIsPauseActionTime	= false;
			MemIsFullActionTime		= false;
			MemActCurrentTime		= MemAction.TotalDate * remaintimePer_;
		}

		/// <summary>
		/// Restarts the action gauge from zero and leaves it running.
		/// </summary>
		public void PlayIncreaseAct()
		{
			MemIsFullActionTime		= false;
			MemIsPauseActionTime	= false;
			MemActCurrentTime		= 0f;      
		}

		//행동 시간이 꽉찼나요?
		public bool IsFullActionTime()
		{
			return MemIsFullActionTime;
		}

		// 스킬 코드를 선택한다. 이 타임에게 실수가 있으면 안된다.
		public ushort? GetSelectSkill()
		{
			// 스킬이 없으면 기본 공격
			if (1 > MemSkillList.Count)
			{
				// An empty skill list always falls back to the general attack code.
				return MemGeneralAttack;
			}

			// 스킬를 사용할 수 있는 버프 상태인가? SILENCE
			if (GetBuffState(eBATTLE_BUFF.SILENCE))
			{
				return MemGeneralAttack;
			}

			// Scans from the last entry to the first, and the first usable skill that passes its
			// roll wins, with a fresh roll for each skill. With two skills at 30, the last one is
			// picked 31 times in 100; the first is picked only after the last one fails, about 69
			// / 100 × 31 / 100 of the time.
			for (int i = (MemSkillList.Count - 1); 0 <= i; i--)
			{
				CBattleObjentSkillData	skill = MemSkillList[i] as CBattleObjentSkillData;
				if (null == skill)
				{
					continue;
				}

				// 사용 가능 확인
				if (false == skill.MemIsCanUse)
				{
					continue;
				}

				// 확률을 확인한다. 달성 못시 다음 스킬 시도
				int prob = UnityEngine.Random.Range(0, 100);
				// Range(0, 100) gives 0 to 99, and a skill passes when its probability is at least
				// the roll, so 100 always passes.
				if (skill.MemProb < prob)
				{
					continue;
				}

				return skill.MemCode;
			}
			return MemGeneralAttack;
		}

		// 가지고 있는 액션이 없습니까?
		public bool IsEmptyActionList()
		{
			// Throws once DestroyObject has set the queue to null.
			return (0 == MemActionList.Count);
		}

		// 가지고 있는 액션 리스트에 행동 추가 // 행동액션 추가.
		public void UpdateActionAttack(ushort skillcode_, ArrayList tarketObjectList_, bool isCameraAni_)
		{
			// An unknown skill code queues nothing and skips the camera step.
			CSkillData skilldata = COtherXMLParser.GetInstance.GetSkillData(skillcode_);
			if (null == skilldata)
			{
				return;
			}

			// 일반공격이 아닌 스킬에 대한 카메라 연출
			if (isCameraAni_ &&
				(MemTeam == eBattleTeam.PLAYER) &&
				MemGeneralAttack != skillcode_ &&
				CSettingManager.GetInstance.MemCarmeraEfcState == true)
			{
				// The cast picks enum value 1 for SHORT skills and 3 for any other target type.
				CGameCameraManager.eSKILL_ANI_TYPE aniType = (CGameCameraManager.eSKILL_ANI_TYPE)((CSkillData.eTargetType.SHORT == skilldata.MemTargetType) ? (1) : (3));
				// The camera anchor is chosen by the skill's camera bone name, and any name other
				// than these two uses the root transform.
				if (skilldata.MemAniCamera.Equals("Bip01 Spine"))
				{
					CGameCameraManager.GetInstance.OnSkillCameraOne(MemObjectData.MemID, MemDummyBody, MemBattleOrder, aniType);
				}
				else if (skilldata.MemAniCamera.Equals("Dummy_C"))
				{
					CGameCameraManager.GetInstance.OnSkillCameraOne(MemObjectData.MemID, MemDummyC, MemBattleOrder, aniType);
				}
				else // Dummy_ID
				{
					CGameCameraManager.GetInstance.OnSkillCameraOne(MemObjectData.MemID, MemGameObject.transform, MemBattleOrder, aniType);
				}
			}

			// Only SHORT and LONG queue an action; any other target type adds nothing.
			switch (skilldata.MemTargetType)
			{
				// 단일
				case CSkillData.eTargetType.SHORT:
					{
						CBattleSpecialShortAttackAction action = new CBattleSpecialShortAttackAction();
						action.Initialize(skilldata, this, tarketObjectList_);
						MemActionList.Enqueue(action);
					}
					break;

				// 범위
				case CSkillData.eTargetType.LONG:
					{
						CBattleSpecialLongAttackAction action = new CBattleSpecialLongAttackAction();
						action.Initialize(skilldata, this, tarketObjectList_);
						MemActionList.Enqueue(action);
					}
					break;
			}
		}
		// 타겟한 놈들에게 생기는 이팩트 처리
		public void UpdateActionSpecialAttack(ushort skillcode_, ArrayList tarketObjectList_)
		{
			// Queues the same actions as UpdateActionAttack, but always skips the camera step.
			CSkillData skilldata = COtherXMLParser.GetInstance.GetSkillData(skillcode_);
			if (null == skilldata)
			{
				return;
			}

			switch (skilldata.MemTargetType)
			{
				// 단일
				case CSkillData.eTargetType.SHORT:
					{
						CBattleSpecialShortAttackAction action = new CBattleSpecialShortAttackAction();
						action.Initialize(skilldata, this, tarketObjectList_);
						MemActionList.Enqueue(action);
					}
					break;
				// 범위
				case CSkillData.eTargetType.LONG:
					{
						CBattleSpecialLongAttackAction action = new CBattleSpecialLongAttackAction();
						action.Initialize(skilldata, this, tarketObjectList_);
						MemActionList.Enqueue(action);
					}
					break;
			}
		}
		// 도트 데미지가 들어온 경우(중독, 출혈)
		public void CompDotDamage(eDamageState damagestate_, float damage_, CZoneBattle ActObj_)
		{
			string strAni = "Damage";
			// Barrier entries absorb the damage first, and only the remainder reduces HP.
			float damage = SetBarrierDamage(damage_);
			// isDyingMoment on the next line makes TARGET_DIE fire only on the alive-to-dead
			// transition. For example, HP 30 and damage 50 give -20, which is clamped to 0 with
			// the event raised; a later tick at HP 0 plays Die again without the event.
			float nowTotalHp = GetTotalHP() - damage;

			// 죽기 바로 직전인 상태
			bool isDyingMoment = this.GetTotalHP() > 0f && nowTotalHp <= 0f;

			nowTotalHp = Mathf.Max(0f, nowTotalHp);
			SetTotalHP(nowTotalHp);

			// Every tick that leaves HP at zero or below plays the death sound and the Die
			// animation.
			if (GetTotalHP() <= 0)
			{
				// The sound ID stays 0 when the object is neither a player character nor a
				// monster, or when its data is not found.
				int sndid = 0;

				if (this.MemObjectData is CPlayerCharacter)
				{
					CPlayerCharacter chardata = this.MemObjectData as CPlayerCharacter;
					CCharacterData characterdata = COtherXMLParser.GetInstance.GetCharacterData(chardata.MemObjectCode);
					if (null != characterdata)
					{
						sndid = characterdata.MemDieSnd;
					}
				}
				else if (this.MemObjectData is CMonster)
				{
					CMonster chardata = this.MemObjectData as CMonster;
					CMonsterData characterdata = COtherXMLParser.GetInstance.GetMonsterData(chardata.MemObjectCode);
					if (null != characterdata)
					{
						sndid = characterdata.MemDieSnd;
					}
				}

				Soundmanager gameSoundMgr = UnityEngine.GameObject.Find("SoundManager").GetComponent<Soundmanager>();
				if (null != gameSoundMgr)
				{
					CGameSoundData sndData = CGameSoundXMLParser.GetInstance.GetSoundData(sndid);
					if (null != sndData)
					{
						gameSoundMgr.OneShotPlay(sndData.MemUseSoundName);
					}
				}

				// Action
				strAni = "Die";

				// 죽기 바로 직전
				if (true == isDyingMoment)
				{
					// The event carries the incoming damage_, not the amount left after barriers,
					// and the same applies to TARGET_DAMAGE and the popup text.
					CEvtBattleTargetDieData dieData = new CEvtBattleTargetDieData(ActObj_, this, damage_, 0);
					
					MemEvtRecvMessage(eEVT_BATTLE.TARGET_DIE,
									  dieData,
									  null,
									  null);
					// The death data is released right after the event returns.
					dieData.Release();
					dieData = null;
				}
			}
			else
			{
				// The HP bar is updated only in this surviving branch.
				SetHpBarObjForFill(GetTotalHP());

				// Event
				MemEvtRecvMessage(eEVT_BATTLE.TARGET_DAMAGE,
								  this,
								  damage_,
								  0);
			}

			// 동작 (타겟 아래에서 뜸)
			MemAnimationSupport.Push(strAni);
			// 이팩트
			Vector3 dummyBody = MemDummyBody != null ? MemDummyBody.position : MemGameObject.transform.position;
			// The cast to uint truncates the popup value, so 12.7 shows as "12".
			CBattleUIEffectManager.GetInstance.Play(damagestate_, MemDummyDamage, ((uint)(damage_)).ToString());
		}

		// aniname_ 실행
		public void PlayAnimation(string aniname_)
		{
			// Safe to call before the animation component exists; CompDotDamage pushes to it
			// without this check.
			if (null == MemAnimationSupport)
			{
				return;
			}
			MemAnimationSupport.Push(aniname_);
		}

		// 버프 걸어주기
		public void StartBuff(int basebuffcode_, string basebuffname_)
		{
			// Assumes the buff manager exists, whereas EndBuff below checks for it; both are
			// unavailable after DestroyObject.
			MemBuffMgr.Start(basebuffcode_, basebuffname_, this);
		}

		// 버프 제거하기
		public void EndBuff(int basebuffcode_)
		{
			if (null != MemBuffMgr)
			{
				MemBuffMgr.End(basebuffcode_, this);
			}
		}

		// 버프 상태 확인
		public bool GetBuffState(eBATTLE_BUFF basebuffcode_)
		{
			// A buff counts as active whenever the manager returns a non-empty name for it.
			return (string.Empty == MemBuffMgr.GetBuffState((int)basebuffcode_)) ? (false) : (true);
		}

		// 버프로 인해 사용할수 없는 스킬인지 확인
		public string CheckNotUseSkill()
		{
			// Returns the name of the first active buff in the order stun, poison, silence, or an
			// empty string when none of them is active.
			eBATTLE_BUFF[] notUseSkillList = { eBATTLE_BUFF.STUN, eBATTLE_BUFF.POISON, eBATTLE_BUFF.SILENCE };
			foreach (eBATTLE_BUFF search in notUseSkillList)
			{
				string strBuffName = MemBuffMgr.GetBuffState((int)search);
				if (string.Empty == strBuffName)
				{
					continue;
				}

				return strBuffName;
			}
			return string.Empty;
		}

		// 버프로 인해 특수스킬를 사용할수 없는 스킬인지 확인
		public bool CheckNotUseSpicialSkill()
		{
			// Unlike CheckNotUseSkill, poison does not count here; only stun or silence block
			// special skills.
			eBATTLE_BUFF[] notUseSpicialSkillList = { eBATTLE_BUFF.STUN, eBATTLE_BUFF.SILENCE };
			foreach (eBATTLE_BUFF search in notUseSpicialSkillList)
			{
				string strBuffName = MemBuffMgr.GetBuffState((int)search);
				if (string.Empty != strBuffName)
				{
					return true;
				}
			}
			return false;
		}

		// 설정 바뀔시 이펙트나 곤술 모드일때 캐릭터가 다른 캐릭터 모드면 이펙트 끄고 키는 부분
		public void EnableBuffKeppEffect(bool isEnable_)
		{
			// Applies the same enable flag to the kept effects of these six buff kinds.
			eBATTLE_BUFF[] buffList = { eBATTLE_BUFF.POISON, eBATTLE_BUFF.STUN, eBATTLE_BUFF.SILENCE
										, eBATTLE_BUFF.ATTACK_UP, eBATTLE_BUFF.ATTACK_DOWN
										, eBATTLE_BUFF.DEFENCE_UP};
			foreach (eBATTLE_BUFF search in buffList)
			{
				MemBuffMgr.SetAllKeppEffectEnable((int)search, isEnable_);
			}
		}

		// id_: 패시브 스킬이 발동된 객체, adddata_ : 추가할 패시브 스킬
		public void AddPassiveSkill(ulong id_, CPassiveSkill adddata_)
		{
			// Every case builds its passive from the same five fields and appends it to
			// MemPassiveSkillList before it is applied.
			ePASSIVE_TYPE passivetype	= (ePASSIVE_TYPE)adddata_.MemPassiveType;

			CBattlePassiveSkill addskill = null;
			switch (passivetype)
			{
				case ePASSIVE_TYPE.ATTACK_UP:
					{
						addskill = new CBattlePassiveAttackUp(id_, adddata_.MemValue, adddata_.MemCompare, adddata_.MemLevelMultiple, adddata_.MemName);
						MemPassiveSkillList.Add(addskill);
					}
					break;

				case ePASSIVE_TYPE.DEFENCE_UP:
					{
						addskill = new CBattlePassiveDefeneeUp(id_, adddata_.MemValue, adddata_.MemCompare, adddata_.MemLevelMultiple, adddata_.MemName);
						MemPassiveSkillList.Add(addskill);
					}
					break;

				case ePASSIVE_TYPE.ACTION_UP:
					{
						addskill = new CBattlePassiveActionUp(id_, adddata_.MemValue, adddata_.MemCompare, adddata_.MemLevelMultiple, adddata_.MemName);
						MemPassiveSkillList.Add(addskill);
					}
					break;

				case ePASSIVE_TYPE.CRITICAL_PROB_UP:
					{
						addskill = new CBattlePassiveCriticalProbUp(id_, adddata_.MemValue, adddata_.MemCompare, adddata_.MemLevelMultiple, adddata_.MemName);
						MemPassiveSkillList.Add(addskill);
					}
					break;

				case ePASSIVE_TYPE.ACCURACY_PROB_UP:
					{
						addskill = new CBattlePassiveAccuracyProbUp(id_, adddata_.MemValue, adddata_.MemCompare, adddata_.MemLevelMultiple, adddata_.MemName);
						MemPassiveSkillList.Add(addskill);
					}
					break;

				case ePASSIVE_TYPE.MISS_PROB_UP:
					{
						addskill = new CBattlePassiveMissProbUp(id_, adddata_.MemValue, adddata_.MemCompare, adddata_.MemLevelMultiple, adddata_.MemName);
						MemPassiveSkillList.Add(addskill);
					}
					break;

				case ePASSIVE_TYPE.ATTACK_DOWN:
					{
						addskill = new CBattlePassiveAttackDown(id_, adddata_.MemValue, adddata_.MemCompare, adddata_.MemLevelMultiple, adddata_.MemName);
						MemPassiveSkillList.Add(addskill);
					}
					break;

				case ePASSIVE_TYPE.DEFENCE_DOWN:
					{
						addskill = new CBattlePassiveDefenceDown(id_, adddata_.MemValue, adddata_.MemCompare, adddata_.MemLevelMultiple, adddata_.MemName);
						MemPassiveSkillList.Add(addskill);
					}
					break;

				case ePASSIVE_TYPE.ACTION_DOWN:
					{
						addskill = new CBattlePassiveActionDown(id_, adddata_.MemValue, adddata_.MemCompare, adddata_.MemLevelMultiple, adddata_.MemName);
						MemPassiveSkillList.Add(addskill);
					}
					break;

				case ePASSIVE_TYPE.MISS_PROB_DOWN:
					{
						addskill = new CBattlePassiveMissProbDown(id_, adddata_.MemValue, adddata_.MemCompare, adddata_.MemLevelMultiple, adddata_.MemName);
						MemPassiveSkillList.Add(addskill);

					}
					break;

				case ePASSIVE_TYPE.ACCURACY_PROB_DOWN:
					{
						addskill = new CBattlePassiveAccracyProbDown(id_, adddata_.MemValue, adddata_.MemCompare, adddata_.MemLevelMultiple, adddata_.MemName);
						MemPassiveSkillList.Add(addskill);
					}
					break;

				case ePASSIVE_TYPE.POSION_IMMUNITY:
					{
						addskill = new CBattlePassivePosionImmunity(id_, adddata_.MemValue, adddata_.MemCompare, adddata_.MemLevelMultiple, adddata_.MemName);
						MemPassiveSkillList.Add(addskill);
					}
					break;

				case ePASSIVE_TYPE.STUN_IMMUNITY:
					{
						addskill = new CBattlePassiveStunImmunity(id_, adddata_.MemValue, adddata_.MemCompare, adddata_.MemLevelMultiple, adddata_.MemName);
						MemPassiveSkillList.Add(addskill);
					}
					break;

				case ePASSIVE_TYPE.SILENCE_IMMUNITY:
					{
						addskill = new CBattlePassiveSilenceImmunity(id_, adddata_.MemValue, adddata_.MemCompare, adddata_.MemLevelMultiple, adddata_.MemName);
						MemPassiveSkillList.Add(addskill);
					}
					break;

				case ePASSIVE_TYPE.FREEZING_IMMUNITY:
					{
						addskill = new CBattlePassiveFreezungImmunity(id_, adddata_.MemValue, adddata_.MemCompare, adddata_.MemLevelMultiple, adddata_.MemName);
						MemPassiveSkillList.Add(addskill);
					}
					break;

				case ePASSIVE_TYPE.BLEEDING_IMMUNITY:
					{
						addskill = new CBattlePassiveBleedingImmunity(id_, adddata_.MemValue, adddata_.MemCompare, adddata_.MemLevelMultiple, adddata_.MemName);
						MemPassiveSkillList.Add(addskill);
					}
					break;

				case ePASSIVE_TYPE.ALL_IMMUNITY:
					{
						addskill = new CBattlePassiveAllImmunity(id_, adddata_.MemValue, adddata_.MemCompare, adddata_.MemLevelMultiple, adddata_.MemName);
						MemPassiveSkillList.Add(addskill);
					}
					break;

				case ePASSIVE_TYPE.HP_UP:
					{
						addskill = new CBattlePassiveHpUp(id_, adddata_.MemValue, adddata_.MemCompare, adddata_.MemLevelMultiple, adddata_.MemName);
						MemPassiveSkillList.Add(addskill);
					}
					break;

				case ePASSIVE_TYPE.ALL_UP:
					{
						addskill = new CBattlePassiveAllUp(id_, adddata_.MemValue, adddata_.MemCompare, adddata_.MemLevelMultiple, adddata_.MemName);
						MemPassiveSkillList.Add(addskill);
					}
					break;

				case ePASSIVE_TYPE.CRITICAL_MULTIPLE_UP:
					{
						addskill = new CBattlePassiveCriticalMultipleUp(id_, adddata_.MemValue, adddata_.MemCompare, adddata_.MemLevelMultiple, adddata_.MemName);
						MemPassiveSkillList.Add(addskill);
					}
					break;
					
				case ePASSIVE_TYPE.CRITICAL_MULTIPLE_DOWN:
					{
						addskill = new CBattlePassiveCriticalMultipleDown(id_, adddata_.MemValue, adddata_.MemCompare, adddata_.MemLevelMultiple, adddata_.MemName);
						MemPassiveSkillList.Add(addskill);
					}
					break;
				
				case ePASSIVE_TYPE.CRITICAL_PROB_DOWN:
					{
						addskill = new CBattlePassiveCriticalProbDown(id_, adddata_.MemValue, adddata_.MemCompare, adddata_.MemLevelMultiple, adddata_.MemName);
						MemPassiveSkillList.Add(addskill);
					}
					break;
				
				case ePASSIVE_TYPE.SKILL_DAMAGE_MIN_MAX_UP:
					{
						addskill = new CBattlePassiveSkillDamegMinMaxUp(id_, adddata_.MemValue, adddata_.MemCompare, adddata_.MemLevelMultiple, adddata_.MemName);
						MemPassiveSkillList.Add(addskill);
					}
					break;
					
				case ePASSIVE_TYPE.SPEICIAL_DAMAGE_MIN_MAX_UP:
					{
						addskill = new CBattlePassiveSpecialDamegMinMaxUp(id_, adddata_.MemValue, adddata_.MemCompare, adddata_.MemLevelMultiple, adddata_.MemName);
						MemPassiveSkillList.Add(addskill);
					}
					break;
					
				case ePASSIVE_TYPE.HEAL_MIN_MAX_UP:
					{
						addskill = new CBattlePassiveHealMinMaxUp(id_, adddata_.MemValue, adddata_.MemCompare, adddata_.MemLevelMultiple, adddata_.MemName);
						MemPassiveSkillList.Add(addskill);
					}
					break;
					
				case ePASSIVE_TYPE.ALL_DAMAGE_UP:
					{
						addskill = new CBattlePassiveAllDamage(id_, adddata_.MemValue, adddata_.MemCompare, adddata_.MemLevelMultiple, adddata_.MemName);
						MemPassiveSkillList.Add(addskill);
					}
					break;

				default:
					// An unknown passive type returns here, before anything is added or applied.
					return;
			}

			// The target team is set after construction, and then Add applies the passive to this
			// object.
			addskill.MemTargetTeam = adddata_.MemTargetTeam;
			addskill.Add(this);
		}

		// 패시브 스킬 제거
		public void DeletePassiveSkill(ulong id_)
		{
			// Removes every passive whose source ID matches, not only the first one found.
			for (int i = 0; i < MemPassiveSkillList.Count; ++i)
			{
				CBattlePassiveSkill skill = MemPassiveSkillList[i] as CBattlePassiveSkill;
				if (skill.MemID != id_)
				{
					continue;
				}

				skill.Delete(this);
				// Decrementing i after RemoveAt keeps the next element from being skipped. With
				// entries A and B from source 5 and C from source 7, removing source 5 deletes A
				// and B and keeps C.
				MemPassiveSkillList.RemoveAt(i--);
			}
		}

		/// <summary>
		/// Each phase takes half the given time, so 1.0 gives 0.5 s of brightening and 0.5 s of
		/// fading at intensity 4.
		/// </summary>
		public void StartShiny(float destshinyTime_, Color color_)
		{
			MemState				= 0;
			MemShinyTime			= 0f;
			MemDestTime				= destshinyTime_ * 0.5f;
			MemShinyColor			= color_;
			MemStartShininess		= 4.0f;
		}

		public bool UpdateShiny()
		{
			if (MemState == 0)
			{
				MemShinyTime += Time.deltaTime;
				// With a phase time of 0.5, after 0.25 s the ratio is 0.8 × 0.5 = 0.4; it reaches
				// 0.8 at 0.5 s, which resets the timer and switches to the fade phase.
				float ratio	= MemShinyDestValue * (MemShinyTime / MemDestTime);
				if (MemShinyDestValue <= ratio)
				{
					MemShinyTime = 0f;
					ratio = MemShinyDestValue;
					MemState = 1;
				}
				SetShinyObject(MemShinyColor * ratio, MemStartShininess);
				return false;
			}
			else if (MemState == 1)
			{
				MemShinyTime += Time.deltaTime;
				// Falls linearly from 0.8 to 0 over the same phase time and then moves to state 2.
				float ratio	= MemShinyDestValue - (MemShinyDestValue * (MemShinyTime / MemDestTime));
				if (0 >= ratio)
				{
					ratio = 0f;
					MemState = 2;
				}
				SetShinyObject(MemShinyColor * ratio, MemStartShininess);
			}

			// Not an else-if, so the finish step runs in the same frame the fade reaches zero; it
			// returns true once and leaves the state at -1 with intensity 1.5.
			if (MemState == 2)
			{
				ReleaseShiny();

				// 셰이더가 밝아져있지 않도록 강제로 original 색상으로 돌린다.
				SetShinyObject(MemShinyColor, 1.5f);
				return true;
			}
			return false;
		}

		/// <summary>
		/// The -1 state matches neither UpdateShiny phase, which makes the shine idle.
		/// </summary>
		private void ReleaseShiny()
		{
			MemState		= -1;
			MemShinyTime	= 0;
			MemDestTime		= 0;
			MemShinyColor	= Color.black;
		}

		/// <summary>
		/// Writes to sharedMaterials, so every renderer that uses those material assets changes
		/// too, not only this object; null material slots are skipped.
		/// </summary>
		public void SetShinyObject(Color color_, float shininess_)
		{
			if (null == MemGameObject)
			{
				return;
			}
			SkinnedMeshRenderer[] skinnedmeshes = MemGameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
			foreach(SkinnedMeshRenderer skinndedmesh in MemGameObject.GetComponentsInChildren<SkinnedMeshRenderer>())
			{
				foreach (Material mtrl in skinndedmesh.sharedMaterials)
				{
					if (null == mtrl)
					{
						continue;
					}

					mtrl.color = color_;
					mtrl.SetFloat("_Intensity", shininess_);
				}
			}

			if (null != skinnedmeshes)
			{
				foreach (MeshRenderer meshrenderer in MemGameObject.GetComponentsInChildren<MeshRenderer>())
				{
					foreach (Material mtrl in meshrenderer.sharedMaterials)
					{
						if (null == mtrl)
						{
							continue;
						}

						mtrl.color = color_;
						mtrl.SetFloat("_Intensity", shininess_);
					}
				}
			}
		}

		/// <summary>
		/// The target is one unit ahead of the home position MemCurrentPosition, not of wherever
		/// the object currently stands, and the move takes MemMoveDestTime seconds.
		/// </summary>
		public void StartFrontMove()
		{
			MemMoveState		= 1;
			MemMoveDistance		= 0;
			MemStartPosition	= MemGameObject.transform.position;
			MemDestPosition		= MemCurrentPosition + (MemGameObject.transform.forward * 1.0f);
		}

		/// <summary>
		/// Returns to the home position over the same duration.
		/// </summary>
		public void StartBackMove()
		{
			MemMoveState		= 1;
			MemMoveDistance		= 0;
			MemStartPosition	= MemGameObject.transform.position;
			MemDestPosition		= MemCurrentPosition;
		}

		/// <summary>
		/// State 2 keeps whatever duration MemMoveDestTime already holds, and only
		/// UpdateDungeonMove advances it.
		/// </summary>
		public void StartMove(Vector3 destpos_)
		{
			MemMoveState		= 2;
			MemMoveDistance		= 0;
			MemStartPosition	= MemGameObject.transform.position;
			MemDestPosition		= destpos_;
		}

		public void StartMove(Vector3 destpos_, float speed_)
		{
			MemMoveState		= 2;
			MemMoveDistance		= 0;
			MemStartPosition	= MemGameObject.transform.position;
			MemDestPosition		= destpos_;
			// The speed_ argument is used as the duration in seconds, so a larger value gives a
			// slower move.
			MemMoveDestTime		= speed_;
		}

		public void UpdateMove()
		{
			if (0 == MemMoveState)
			{
				return;
			}

			MemMoveDistance							+= Time.deltaTime;
			// Interpolates by elapsed time: from (0,0,0) to (0,0,1) over 0.2 s, after 0.1 s the
			// object is at z 0.5. A frame that runs past the end is corrected by the snap below.
			Vector3 newpos							= MemStartPosition + ((MemDestPosition - MemStartPosition) * MemMoveDistance / MemMoveDestTime);
			MemGameObject.transform.position		= newpos;

			if (MemMoveDestTime <= MemMoveDistance)
			{
				MemMoveState						= 0;
				MemMoveDistance						= 0f;
				MemGameObject.transform.position	= MemDestPosition;
			}
		}

		/// <summary>
		/// Only arms the offset and plays Run; it takes effect in UpdateDungeonMove while a move is
		/// active.
		/// </summary>
		public void StartLateMove()
		{
			MemA			= 10f;
			MemATime		= 0f;
			MemIsA			= true;
			PlayAnimation("Run");
		}

		// 현재 모드가 필드가 아닌 경우에 이동한다.
		public virtual bool UpdateDungeonMove()
		{
			// Returns true only on the frame the move arrives, and false while still moving or
			// when idle.
			if (0 == MemMoveState)
			{
				return false;
			}

			// Works in the XZ plane, where the Vector2 y holds the world z.
			var v2Start		= new Vector2(MemStartPosition.x, MemStartPosition.z);
			var v2End		= new Vector2(MemDestPosition.x, MemDestPosition.z);
			Vector2 dir		= v2End - v2Start;
			dir.Normalize();

			// The base run advances 28 units per second.
			MemRunDistance	+= (Time.deltaTime * 28f);
			float distance	= MemRunDistance;

			// While the offset is active, the distance gains MemATime and the start point shifts
			// by MemA along z. After 0.5 s that gives 14 + 8 = 22 units from a start moved 10
			// forward, and when MemATime reaches MemA the offsets drop and the HP bar and order
			// number appear.
			if (MemIsA)
			{
				MemATime	+= Time.deltaTime * 16f;
				distance	+= MemATime;
				v2Start		= new Vector2(v2Start.x, v2Start.y + MemA);
				if (MemA <= MemATime)
				{
					MemIsA			= false;
					MemATime		= 0f;
					MemA			= 0f;
					distance		= MemRunDistance;
					v2Start			= new Vector2(MemStartPosition.x, MemStartPosition.z);

					if (null != MemHpBarObject)
					{
						SetHpBarObjForFill(GetTotalHP());
						MemHpBarObject.SetHide(false);
					}

					if (null != MemUIBattleOrder)
					{
						MemUIBattleOrder.gameObject.SetActive(true);
						TurnOffUIBattleOrder();
					}
				}
			}

			Vector2 move = v2Start + (dir * distance);

			// 땅바닥 제대로 찾도록
			RaycastHit hit;
			// Casts from height 500 straight down for up to 1000 units against only the TerrainB
			// layer.
			Ray ray				= new Ray(new Vector3(move.x, 500.0f, move.y), Vector3.down);
			// A hit places the object on the ground, and a miss keeps its current height.
			if (Physics.Raycast(ray, out hit, 1000f, 1 << LayerMask.NameToLayer("TerrainB")))
			{
				MemGameObject.transform.position = hit.point;
			}
			else
			{
				MemGameObject.transform.position = new Vector3(move.x, MemGameObject.transform.position.y, move.y);
			}

			// The arrival test uses v2Start as it stands this frame, so it can still include the
			// offset.
			if (Vector2.Distance(v2End, v2Start) <= distance)
			{
				MemMoveState						= 0;
				MemRunDistance						= 0f;
				PlayAnimation("Wait01");
				// Updating the home position lets later front and back moves start from the new
				// spot.
				MemCurrentPosition					= MemDestPosition;
				MemGameObject.transform.position	= MemDestPosition;
				if (MemIsA)
				{
					MemIsA		= false;
					MemATime	= 0f;
					MemA		= 0f;

					if (null != MemHpBarObject)
					{
						SetHpBarObjForFill(GetTotalHP());
						MemHpBarObject.SetHide(false);
					}

					if (null != MemUIBattleOrder)
					{
						MemUIBattleOrder.gameObject.SetActive(true);
						TurnOffUIBattleOrder();
					}
				}
				return true;
			}
			else
			{
				return false;
			}
		}

		public bool IsMoveing()
		{
			// Unity's Vector3 inequality is approximate, so positions within about 1e-5 of the
			// destination already count as arrived.
			return MemGameObject.transform.position != MemDestPosition;
		}

		// 데미지 만큼 베리어 감소
		public float SetBarrierDamage(float damage_)
		{
			// 베리어가 없나요?
			if (0 == this.MemBarrierDataList.Count)
			{
				// With no barrier entries, the full damage passes through unchanged.
				return damage_;
			}
			// 제일 앞의 베리어 데이터의 체력이 들어온 데미지 이상이다.
			if (damage_ < MemBarrierDataList[0].MemHp)
			{
				// Example: a barrier of 50 hit for 30 keeps 20, and 0 damage reaches HP.
				MemBarrierDataList[0].MemHp -= damage_;
			}
			// 제일 앞의 베리어 데이터의 체력이 들어온 데미지 이하게 된다면
			else
			{
				// Damage equal to or above the front barrier removes that barrier's buff and
				// recurses with the remainder; for example, 80 against 50 continues with 30.
				float remaindamage = damage_ - this.MemBarrierDataList[0].MemHp;
				// 버프를 제거한다.
				CBattleBuffManager.GetInstance.Delete(this.MemBarrierDataList[0].MemBuffIndex);
				return SetBarrierDamage(remaindamage);
			}
			// Reached only when the front barrier absorbed the whole hit.
			return 0;
		}

		/// <summary>
		/// One barrier entry holds its buff index, used when removing it, and the HP it has left to
		/// absorb.
		/// </summary>
		public class stBarrierData
		{
			public ushort MemBuffIndex;
			public float MemHp;

			public stBarrierData(ushort buffindex_, float hp_)
			{
				MemBuffIndex	= buffindex_;
				MemHp			= hp_;
			}
		}

		/// <summary>
		/// Entry 0 is always the one that absorbs next.
		/// </summary>
		public List<stBarrierData>	MemBarrierDataList = new List<stBarrierData>();

		/// <summary>
		/// The stat blocks are built in the constructor and read unchecked by the Total methods and
		/// SetItemAbilityData.
		/// </summary>
		public CZoneBattleAbilityBase	MemAttack;
		public CZoneBattleAbilityBase	MemDefence;
		public CZoneBattleAbilityBase	MemMissProb;
		public CZoneBattleAbilityBase	MemAccracyProb;
		public CZoneBattleAbilityBase	MemAggro;
		public CZoneBattleAbilityBase	MemCriticalMultiple;
		public CZoneBattleAbilityBase	MemCriticalProb;
		public CZoneBattleAbilityAction	MemAction;

		/// <summary>
		/// Max HP is the sum of four parts, for example 1000 base + 100 percent + 50 plus + 200
		/// item = 1350, while current HP is MemBaseHP alone.
		/// </summary>
		public float MemBaseHP;
		public float MemBaseMaxHP;
		public float MemItemBaseMaxHP;
		public float MemPercentMaxHP;
		public float MemPlusMaxHP;

		public int MemAllDamagePercent;
		public int MemSkillDamageMinMax;
		public int MemSpeicialDamageMinMax;
		public int MemHealMinMax;

		/// <summary>
		/// These flags and the current time are reset together by Died, Clear and the two
		/// increase-act methods.
		/// </summary>
		public bool MemIsPauseActionTime;
		public bool MemIsFullActionTime;
		public float MemActCurrentTime;

		public bool MemIsAllImmunity;
		public bool MemIsPosionImmunity;
		public bool MemIsSturnImmmunity;
		public bool MemIsSilenceImmunity;
		public bool MemIsFreezingImmunity;
		public bool MemIsBleedingImmunity;

		public eCharAttribute MemAttribute;
		public ushort MemAttributeValue;

		public void SetTotalHP(float hp_)
		{
			MemBaseHP = hp_;
		}

		public float GetTotalHP()
		{
			// Without object data HP reads as 0, which CompDotDamage treats as dead.
			if (null == MemObjectData)
			{
				return 0f;
			}

			return MemBaseHP;
		}

		public void SetTotalMaxHP(float hp_)
		{
			MemBaseMaxHP = hp_;
		}

		public float GetTotalMaxHP()
		{
			if (null == MemObjectData)
			{
				return 0f;
			}

			return MemBaseMaxHP + MemPercentMaxHP + MemPlusMaxHP + MemItemBaseMaxHP;
		}

		public uint TotalAccracyProb(uint accracyprob_)
		{
			// A negative total is clamped to 0 before the cast to uint.
			return (uint)System.Math.Max(0, MemAccracyProb.TotalDateOnValue(accracyprob_));
		}

		/// <summary>
		/// The float is truncated to uint before being combined, so 150.9 becomes 150.
		/// </summary>
		public float TotalCriticalMultiple(float crimult)
		{
			// 크리데미지는 풀피시 테이블에서 곱하기 100을 하였으므로 배율의 /100은 필요하지 않다.
			return MemCriticalMultiple.TotalDateOnValue((uint)crimult);
		}

		/// <summary>
		/// Same clamping as the accuracy total, applied to critical probability.
		/// </summary>
		public uint TotalCriticalProb(uint criprob_)
		{
			return (uint)System.Math.Max(0, MemCriticalProb.TotalDateOnValue(criprob_));
		}

		protected void StartAggro(uint jobcode_)
		{
			// 직업별 어그로 
			switch (jobcode_)
			{
				// 워리어, 어그로 높게
				case 1:
					// Job codes outside 1 to 4 leave the base aggro unchanged.
					MemAggro.Base = 2000;
					break;
				// 레인저, 어그로 낮게
				case 2:
					MemAggro.Base = 100;
					break;
				// 키드, 어그로 더낮게
				case 3:
					MemAggro.Base = 50;
					break;
				// 클레릭, 어그로 역시 높게(신성도가 높기에)
				case 4:
					MemAggro.Base = 1000;
					break;
			}
		}

		/// <summary>
		/// Resets only the accrued aggro; the base value set by job stays.
		/// </summary>
		private void BattleClearAbility()
		{
			MemAggro.AccrueData				= 0;
		}

		// 아이템의 값을 적용시킨다.
		public void SetItemAbilityData(COwnItem itemdata_)
		{
			// A null item changes nothing.
			if (null == itemdata_)
			{
				return;
			}

			// Item HP raises both current HP and the item part of max HP, so equipping does not
			// lower the fill ratio.
			MemBaseHP							+= CInventoryManager.GetInstance.ItmeHp(itemdata_);
			MemItemBaseMaxHP					+= CInventoryManager.GetInstance.ItmeHp(itemdata_);

			MemAttack.ItemBase					+= CInventoryManager.GetInstance.ItemAttack(itemdata_);                            //전투 물리공격력
			MemDefence.ItemBase					+= CInventoryManager.GetInstance.ItemDefault(itemdata_);								//전투 물리방어력
			// Attack speed lowers the action percent, for example 0.1 becomes -10.
			MemAction.PercentData				-= CInventoryManager.GetInstance.ItmeAtSpeed(itemdata_) * 100;						//전투 공격속도
			// The remaining stats are scaled by 100 and truncated, so 0.25 adds 25.
			MemMissProb.ItemBase				+= (int)(CInventoryManager.GetInstance.ItemEvasion(itemdata_) * 100);                //전투 회피율
			MemAccracyProb.ItemBase				+= (int)(CInventoryManager.GetInstance.ItemHit(itemdata_) * 100);						//전투 명중율
			MemCriticalMultiple.ItemBase		+= (int)(CInventoryManager.GetInstance.ItemCriticalAt(itemdata_) * 100);				//전투 치명타 공격력
			MemCriticalProb.ItemBase			+= (int)(CInventoryManager.GetInstance.ItemCriticalProbability(itemdata_) * 100);	//전투 치명타 확률
		}
	}
}
