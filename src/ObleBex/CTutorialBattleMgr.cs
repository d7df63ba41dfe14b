/*
 * Runs a scripted tutorial battle on top of CBattleManager: it builds the enemy list, then queues
 * presentation, tutorial and passive-buff steps into MemFucActionList in a fixed order. After the
 * start effect, the steps find the TutorialManager object, pause for the opening presentation, and
 * replace the allied party with the tutorial mercenaries for the player's job. The replacement
 * runs in three steps that share MemChangeCharacterList, MemNewCharacterList, the per-slot state
 * array and the shared counter, so they must run in the order queued. Battle events and the turn
 * timer work through flags on the tutorial manager so that turns stop while tutorial text or
 * presentations play.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ObleBex;

namespace ObleBex 
{
	public class CTutorialBattleMgr : CBattleManager 
	{
		/// <summary>
		/// Used both as the distance, in world units, that each new mercenary is placed behind its
		/// slot and as the value the run-in timer must reach before it snaps into place.
		/// </summary>
		const float MemChangeDistance = 8;

		/// <summary>
		/// Cached by TutorialConnect; the event handler and turn update use it once it is set.
		/// </summary>
		CTutorialManager	MemTutorialManager	= null;

		/// <summary>
		/// True only between the first successful TutorialConnect and the end of TutorialFucOne, so
		/// the opening pause happens once.
		/// </summary>
		bool	MemFirstFuc = false;
		/// <summary>
		/// Counts manual allied turns that paused for the tutorial; with the "&lt;= 2" test in
		/// UpdateActionTurnTime, only the first three such turns pause.
		/// </summary>
		int 	MemTestCnt = 0;
		/// <summary>
		/// Read only by GetTutorialSlot.
		/// </summary>
		int		MemTutorialSlot = 0;

		//소환수 교체
		CZoneBattle[]	MemChangeCharacterList = null;
		/// <summary>
		/// Replacement mercenaries, index-aligned with MemChangeCharacterList, so index i replaces
		/// the ally in battle order i+1.
		/// </summary>
		CZoneBattle[]	MemNewCharacterList = null;
		/// <summary>
		/// Shared progress counter: it counts created objects in the update step and finished slots
		/// in the opening step, and is reset to 0 between them.
		/// </summary>
		int 			MemTutorialProgressUpdateMercenaryChangeCnt = 0;
		/// <summary>
		/// Per-slot state for the opening sequence: 0 hide old, 1 run in, 2 arrived, 100 waiting
		/// for others, 3 summon effect playing, 4 register, 5 done.
		/// </summary>
		int[]			MemMerCngState = null;
		/// <summary>
		/// Per-slot run-in timer, counted in the same units as MemChangeDistance.
		/// </summary>
		float[]			MemChangTime = null;
		/// <summary>
		/// The attack-flow flags below track one select-then-attack cycle of the tutorial;
		/// ATTACK_END for the own team clears them.
		/// </summary>
		bool 			MemEndCheck = false;
		bool			MemOneSelect = false;
		bool			MemOneAttack = false;
		bool			MemSpecialCheck = false;
		bool			MemMentTime = false;
		/// <summary>
		/// Counts TARGET_DIE events whose attacker is on the own team; Start resets it.
		/// </summary>
		int 			MemDieCount = 0;

		//////////////////////////////////////////////////////////////////////////////////////////
		// 생성 (FRAME C# ONLY)
		//////////////////////////////////////////////////////////////////////////////////////////
		public CTutorialBattleMgr(CFrameBase.FucUpdateEvent fucEvent_) : base(fucEvent_)
		{

		}

		//////////////////////////////////////////////////////////////////////////////////////////
		////////////////////////////////////// 튜토리얼 //////////////////////////////////////////
		//////////////////////////////////////////////////////////////////////////////////////////
		protected bool TutorialConnect()
		{
			// Returns true as soon as the manager is known, so later battles skip the lookup and
			// leave MemFirstFuc false. While the TutorialManager object cannot be found, it
			// returns false.
			if (MemTutorialManager != null)
			{
				return true;
			}
			
			GameObject TutorialObj = GameObject.Find("TutorialManager");
			
			if(TutorialObj != null)
			{
				MemTutorialManager = TutorialObj.GetComponent<CTutorialManager>();

				//처음 전투,,,,
				MemFirstFuc = true;

				return true;
			}

			return false;
		}
		
		//전투 초기화
		public override void Start(CBattleSettingData battlesettingdata_, bool isfinalwave_, string wavetext_)
		{
			
			// All turns stay paused from the start of setup; they resume only through
			// UpdateActionTurnTime once the tutorial's pause handshake ends.
			PauseTurnAll();	

			//전투 시작
			MemState = eBattleState.START;
			MemDieCount = 0;
			
			// 전투 매니저 초기화
			MemBattleTurnManager.Clear();
			MemFucActionList.Clear();
			
			// 결과 UI
			MemWinLose.Close();
			
			// 피킹 초기화
			MemPicking.Clear();
			
			// 캐릭터 초상화 UI
			MemBattleUI.BattleOpen();
			
			// 전투 시작 연출
			MemUIStartEffect.BattleStartInitialize(CUIBattleStartEffect.EffectState.NORMAL_DUNGEON_BATTLESTART, wavetext_);
			
			// 전투 진행
			bool			IsBoss     = false;
			// Regular monsters get keys from 1 upward; key 0 is kept for a boss.
			int				MonsterCnt = 1;
			
			// 몬스터 생성
			MemMonsterList.Clear();
			
			for (int MonsterIndex = 0; MonsterIndex < battlesettingdata_.MemMonsterPosList.Count; ++MonsterIndex)
			{
				CZoneBattleMonster		Monster = new CZoneBattleMonster();
				
				Monster.MemTeam					= eBattleTeam.ENEMY;
				Monster.MemBattleOrder			= battlesettingdata_.MemMonsterPosList[MonsterIndex].SLOT;
				Monster.MemMonsterBooty			= battlesettingdata_.MemMonsterPosList[MonsterIndex].MemMonsterBooty;
				Monster.MemIsBoss               = battlesettingdata_.MemMonsterPosList[MonsterIndex].MemIsBoss;
				Monster.MemScale				= battlesettingdata_.MemMonsterPosList[MonsterIndex].MemScale;
				
				Monster.MemObjectData			= new CMonster();
				// The ID is the player's ID plus battle order plus 20, so a monster in slot 2 gets
				// MyID + 22.
				Monster.MemObjectData.MemID     = CPlayerManager.GetInstance.MyID + Monster.MemBattleOrder + 20;
				
				Monster.MemObjectData.MemObjectCode   = battlesettingdata_.MemMonsterPosList[MonsterIndex].MemMonsterCode;
				Monster.MemObjectData.MemNickName     = "Mon-"+Monster.MemBattleOrder;
				
				// 몬스터 데이터
			
				CMonsterData		MonsterData = COtherXMLParser.GetInstance.GetMonsterData(Monster.MemObjectData.MemObjectCode);
				
				if (MonsterData != null)
				{
					Monster.SetAbilityData(battlesettingdata_.MemMonsterPosList[MonsterIndex], MonsterData.MemJobCode);
					MemBattleUI.SetEnemyTeamData(Monster.MemBattleOrder, MonsterData.MemIconNum, 0, 0);
				}

				
				// 보스 유무에 따라 리스트 추가
                if (Monster.MemIsBoss == 1)
                {
                    // A boss is stored under key 0 and its name goes to the battle UI.
                    MemMonsterList.Add(0, Monster);
                    
                    MemBattleUI.MemBoss   = MonsterData.MemName;
                    
                    IsBoss           = true;
                }
                else
                {
                    // For example, with one boss and two regular monsters, the keys are 0, 1 and 2
                    // in whatever order the boss appears in the list.
                    MemMonsterList.Add(MonsterCnt++, Monster);
                }
				
				// 몬스터 세부 데이터---------------------------------------------------------
				Monster.MemCurrentPosition    = battlesettingdata_.MemMonsterPosList[MonsterIndex].MemStartPosition;
				Monster.MemForward            = battlesettingdata_.MemMonsterPosList[MonsterIndex].MemStartForward;
				
				Monster.MemGeneralAttack      = MonsterData.MemGeneralSkill;
				Monster.MemAttribute          = MonsterData.MemAttribute;
				Monster.MemAttributeValue     = battlesettingdata_.MemMonsterPosList[MonsterIndex].MemAttributeValue;
				
				// 스킬 리스트
				for (ushort SkillIndex = 0; SkillIndex < MonsterData.MemSkillList.Count; ++SkillIndex)
				{
					CSkillData		SkillData = COtherXMLParser.GetInstance.GetSkillData(MonsterData.MemSkillList[SkillIndex]);
					
					if (SkillData == null)
					{
						continue;	
					}
					
					Monster.MemSkillList.Add(new CZoneBattle.CBattleObjentSkillData((ushort)SkillData.MemSkillCode, (ushort)SkillData.MemProbSucesee, SkillData.MemIncreaseactTime));
				}
				
				// 크기 변경
				Monster.MemScaleType = battlesettingdata_.MemMonsterPosList[MonsterIndex].MemScaleType;

				CEffectSizeData		SizeData = COtherXMLParser.GetInstance.GetEffectSizeData(battlesettingdata_.MemMonsterPosList[MonsterIndex].MemScaleType);

				if (SizeData != null)
				{
					// The final scale is the screen ratio from cResolution times the size table
					// value; without a size entry, MemScaleSize is left unchanged.
					Monster.MemScaleSize = cResolution.GetInstance.GetComputRadio() * SizeData.MemScaleValue;
				}

				// 미리 알려주는 패시브 스킬 데이터(자신에게만 보임)
				for (ushort PassiveIndex = 0; PassiveIndex < MonsterData.MemPassiveList.Count; ++PassiveIndex)
				{
					CPassiveSkill		PassiveSkill = COtherXMLParser.GetInstance.GetPassiveSkill(MonsterData.MemPassiveList[PassiveIndex]);
					
					if (PassiveSkill == null)
					{
						continue;
					}
					
					Monster.MemMyPassiveSkillList.Add(PassiveSkill);
				}
			}
			
			AddUpdateMonster(MemMonsterList, IsBoss);
			
			// 적 생성 숫자
			MemEnemyCount    = 0;
			
			// The maximum counts every entry in the position list, including the boss.
			MemEnemyCountMax = battlesettingdata_.MemMonsterPosList.Count;
			
			// 보스는 따로 추가
			if (IsBoss)
			{
				// A boss battle queues the boss intro and boss creation before the camera steps,
				// then the ready presentation and creation of the remaining monsters.
				MemFucActionList.AddNewFunList(BossStartDirectAddComponent);
				
				MemFucActionList.AddNewFunList(ProgressCreateBossMonster);

				CCameraZoom		CameraZoom = CGameCameraManager.GetInstance.MemCurrentCamera.GetComponent<CCameraZoom>();
				
				if (CameraZoom != null)
				{
					CameraZoom.InitBattle();
					
					MemFucActionList.AddNewFunList(CameraZoom.StartBattleCameraOn);
					
					MemFucActionList.AddNewFunList(CameraZoom.UpdateBattleCameraOn);
				}
				
				// 다른 캐릭터 추가
				MemFucActionList.AddNewFunList(StartDirectReady);
				
				MemFucActionList.AddNewFunList(ProgressAddMonster);
				
				MemFucActionList.AddNewFunList(ProgressCreateMonster);
			}
			else
			{
				MemFucActionList.AddNewFunList(ProgressCreateMonster);
			}
			
			// 카메라
			if (IsBoss == false)
			{
				// Without a boss, the camera steps are queued after monster creation. In Tower of
				// Ghosts play, the camera is only initialised and no camera steps are queued.
				CCameraZoom		CameraZoom = CGameCameraManager.GetInstance.MemCurrentCamera.GetComponent<CCameraZoom>();
				
				if (CameraZoom != null)
				{
                    if (CPlayerManager.GetInstance.MyPlayerData.MemIsPlayTowerOfGhosts == false)
                    {
					    CameraZoom.InitBattle();
					
					    MemFucActionList.AddNewFunList(CameraZoom.StartBattleCameraOn);
					
					    MemFucActionList.AddNewFunList(CameraZoom.UpdateBattleCameraOn);
                    }
                    else
                    {
                        CameraZoom.InitBattleTowerOfGhosts();
                    }
				}
			}

			//튜토리얼,,,,			
			MemFucActionList.AddNewFunList(ProgressSetting);
			// The tutorial steps follow the start animation in this order: find the manager, do
			// the first pause, collect the current allies, build the replacements, create their
			// objects, then play the swap.
			MemFucActionList.AddNewFunList(MemUIStartEffect.PlayAnimation);
			MemFucActionList.AddNewFunList(MemUIStartEffect.IsPlayAnimation);
			MemFucActionList.AddNewFunList(TutorialConnect);
			MemFucActionList.AddNewFunList(TutorialFucOne);
			MemFucActionList.AddNewFunList(TutorialCheckMercenaryChange);
			MemFucActionList.AddNewFunList(TutorialProgressStartMercenaryChange);
			MemFucActionList.AddNewFunList(TutorialProgressUpdateMercenaryChange);
			MemFucActionList.AddNewFunList(TutorialProgressOpeningMercenaryChange);

			// The passive buff and debuff checks run only after the party swap, so they see the
			// new mercenaries.
			MemFucActionList.AddNewFunList(ProgressPassiveBuff); 				// 패시브 체크 (버프)
			MemFucActionList.AddNewFunList(ProgressPassiveBuffUpdate); 			// 패시브 체크 (버프 애니메이션 처리)
			MemFucActionList.AddNewFunList(ProgressPassiveBuffCheck); 			// 패시브 체크 완료 대기
			MemFucActionList.AddNewFunList(ProgressPassiveDeBuffUpdate); 		// 패시브 체크 (디버프 애니메이션 처리)
			MemFucActionList.AddNewFunList(ProgressPassiveBuffCheck); 			// 패시브 체크 완료 대기
			MemFucActionList.AddNewFunList(ProgressStart);

			MemPicking.StartPicking("Monster");

			MemSpecialAttackerCount = 0;
		}

		/// <summary>
		/// Starts a tutorial presentation only if the manager is not already paused. The manager
		/// marks the action as playing and the battle as paused; TutorialActionEnd waits for the
		/// manager to clear the action flag.
		/// </summary>
		void TutorialActionStart()
		{
			//연출을 위해 잠시 멈춤...
			if ( MemTutorialManager.GetBattlePause() == false )
			{
				MemTutorialManager.SetBattleAction(true);		//연출이 돌아간다.
				MemTutorialManager.SetBattlePause(true);		//튜토리얼이 정지상태이다.
			}	
		}

		/// <summary>
		/// Completes the handshake: once the manager reports that the action has stopped, it lifts
		/// the pause and returns true; until then it returns false.
		/// </summary>
		bool TutorialActionEnd()
		{
			if ( MemTutorialManager.GetBattleAction() == false )
			{
				MemTutorialManager.SetBattlePause(false);		//더이상 튜토리얼이 정지 상태가 아니다.

				return true;
			}
			return false;
		}

		/// <summary>
		/// Inline version of the start/end handshake, done once after a fresh connect. It returns
		/// true at once when MemFirstFuc is false, and otherwise returns false until the manager
		/// clears the action flag.
		/// </summary>
		bool TutorialFucOne()
		{
			if ( MemFirstFuc == false)
			{
				return true;
			}

			//연출을 위해 잠시 멈춤
			if ( MemTutorialManager.GetBattlePause() == false )
			{
				MemTutorialManager.SetBattleAction(true);
				MemTutorialManager.SetBattlePause(true);
			}

			if ( MemTutorialManager.GetBattleAction() == false )
			{
				MemFirstFuc = false;

				return true;
			}
			return false;
		}

		//소환수가 교체가 될 것인지 체크
		bool TutorialCheckMercenaryChange()
		{
			// Three slots, filled by battle order: the ally with order 1 goes to index 0. Enemies
			// and objects with order 0 or less are skipped, and the first object found for a slot
			// is kept.
			MemChangeCharacterList	= new CZoneBattle[3];

			foreach ( CZoneBattle ZoneObject in AllObjectManager.GetInstance.MemObjectList.Values ) 
			{
				if( ZoneObject.MemTeam == eBattleTeam.ENEMY)
				{
					continue;
				}
				//소환수 교체는 아군만 할 수 있다.

				if( ZoneObject.MemBattleOrder <= 0)
				{
					continue;
				}
				if( MemChangeCharacterList[ZoneObject.MemBattleOrder-1] == null)
				{
					MemChangeCharacterList[ZoneObject.MemBattleOrder-1] = ZoneObject;
				}
			}

			MemBattleUI.UesdSoldierChange();
			return true;
		}

		/// <summary>
		/// Builds one mercenary per collected slot from the job's tutorial mercenary list;
		/// MercenaryList[i] is used for slot i.
		/// </summary>
		bool TutorialProgressStartMercenaryChange()
		{
			int[]	MercenaryList = CTempDataGather.GET_TUTORIAL_MERCENARY_BY_JOB(CPlayerManager.GetInstance.MyPlayerData.MemObjectCode);

			// The array is sized from the collected slots, which is 3, and the later steps run
			// over this same length.
			MemNewCharacterList = new CZoneBattleMercenary[MemChangeCharacterList.Length];

			for (int MerIndex = 0; MerIndex < MemChangeCharacterList.Length; ++MerIndex)
			{
				CZoneBattle					Object = MemChangeCharacterList[MerIndex];
				// The new object keeps the replaced ally's ID if it has object data, otherwise
				// player ID plus battle order. The opening step relies on this when it swaps the
				// AllObjectManager entry under that ID.
				uint						MemMyChrID = Object.MemObjectData != null ? Object.MemObjectData.MemID : CPlayerManager.GetInstance.MyPlayerData.MemID + Object.MemBattleOrder; 

				MemNewCharacterList[MerIndex] = new CZoneBattleMercenary();

				CMercenaryBase		Mercenary = COtherXMLParser.GetInstance.GetMercenaryData(MercenaryList[MerIndex]);

				// 기본 정보
				MemNewCharacterList[MerIndex].MemTeam                      = eBattleTeam.MY;
				MemNewCharacterList[MerIndex].MemBattleOrder               = Object.MemBattleOrder;
		
				MemNewCharacterList[MerIndex].MemObjectData                = new CSummoner();
				MemNewCharacterList[MerIndex].MemObjectData.MemID          = MemMyChrID;
				MemNewCharacterList[MerIndex].MemObjectData.MemObjectCode  = (ushort)Mercenary.MemId;
				MemNewCharacterList[MerIndex].MemObjectData.MemNickName    = Mercenary.MemName;
              		
				MemNewCharacterList[MerIndex].MemCurrentPosition           = Object.MemCurrentPosition;
				MemNewCharacterList[MerIndex].MemForward                   = Object.MemForward;
		
				MemNewCharacterList[MerIndex].MemCreateObjectState         = CZoneObject.eCreatObjectState.Ready;
				MemNewCharacterList[MerIndex].MemCharacterLoadState        = CZoneObject.eCharacterLoadState.None;
		
				(MemNewCharacterList[MerIndex] as CZoneBattleMercenary).SetAbilityData(Mercenary, 30, 5);
		
				// The values 30 and 5 passed to SetAbilityData above are the same ones passed to
				// SetTeamUI in the opening step.
				MemNewCharacterList[MerIndex].MemGeneralAttack             = Mercenary.MemGeneralAttack;
				MemNewCharacterList[MerIndex].MemAttribute                 = Mercenary.MemAttribute;
				MemNewCharacterList[MerIndex].MemAttributeValue            = Mercenary.MemAttributeValue;
				// The turn gauge progress carries over from the replaced ally, so the swap does
				// not reset that slot's turn timing.
				MemNewCharacterList[MerIndex].MemActCurrentTime            = MemChangeCharacterList[MerIndex].MemActCurrentTime;
				MemNewCharacterList[MerIndex].MemIsFullActionTime          = MemChangeCharacterList[MerIndex].MemIsFullActionTime;

				// 스킬 리스트
				for (ushort SkillIndex = 0; SkillIndex < Mercenary.MemSkillList.Count; ++SkillIndex)
				{
					CSkillData		SkillData = COtherXMLParser.GetInstance.GetSkillData(Mercenary.MemSkillList[SkillIndex]);
					
					if (SkillData == null)
					{
						continue;	
					}
					
					MemNewCharacterList[MerIndex].MemSkillList.Add(new CZoneBattle.CBattleObjentSkillData((ushort)SkillData.MemSkillCode, (ushort)SkillData.MemProbSucesee, SkillData.MemIncreaseactTime));
				}



				// 미리 알려주는 패시브 스킬 데이터(자신에게만 보임)
				for (ushort PassiveIndex = 0; PassiveIndex < Mercenary.MemPassiveSkill.Count; ++PassiveIndex)
				{
					CPassiveSkill		PassiveSkill = COtherXMLParser.GetInstance.GetPassiveSkill(Mercenary.MemPassiveSkill[PassiveIndex]);
					
					if (PassiveSkill == null)
					{
						continue;
					}
					
					MemNewCharacterList[MerIndex].MemMyPassiveSkillList.Add(PassiveSkill);
				}
			}

			// Resets the shared counter so the update step counts from zero.
			MemTutorialProgressUpdateMercenaryChangeCnt = 0;
			return true;
		}

		/// <summary>
		/// May take several calls: CreateObject returning false skips that slot for this call. The
		/// counter accumulates across calls, and the step returns true once the count reaches the
		/// slot count.
		/// </summary>
		bool TutorialProgressUpdateMercenaryChange()
		{
			for(int MerIndex = 0; MerIndex < MemNewCharacterList.Length;++MerIndex)
			{
				//데이터에 기록된 상황에 의해 캐릭터를 생성한다.(아바타는 기본적으로 클라이언트에서 직접 생성)
				if ( MemNewCharacterList[MerIndex].CreateObject() == false) 
				{
					continue;
				}

				//캐릭터 마다 기본으로 가지고 있는 컬라이더를 설정한다.
				SphereCollider	SPCC = MemNewCharacterList[MerIndex].MemGameObject.AddComponent<SphereCollider>();
				// A trigger sphere around the upper body, one unit up with radius 0.8, on the
				// Player layer so picking can find the character.
				SPCC.center     	 = new Vector3(0.0f, 1f, 0.0f); 
				SPCC.radius 	 	 = 0.8f; 
				SPCC.isTrigger    	 = true;
				
				// 피킹용 레이어를 세팅한다.
				MemNewCharacterList[MerIndex].MemGameObject.layer = LayerMask.NameToLayer("Player"); 
				
				// 캐릭터 Dummy 포인터 지정
				if (MemNewCharacterList[MerIndex].MemDummyID == null)
				{
					Transform		DummyID = CGUIPrefabManager.GetInstance.FindChildALL(MemNewCharacterList[MerIndex].MemGameObject.transform, "Dummy_ID");
					
					if (DummyID != null)
					{
						MemNewCharacterList[MerIndex].MemDummyID = DummyID;
					}
				}
				
				if (MemNewCharacterList[MerIndex].MemDummyBody == null)
				{
					Transform		DummyBody = CGUIPrefabManager.GetInstance.FindChildALL(MemNewCharacterList[MerIndex].MemGameObject.transform, "Bip01 Spine");
					
					if (DummyBody != null)
					{
						MemNewCharacterList[MerIndex].MemDummyBody = DummyBody;
					}
				}
				
				if (MemNewCharacterList[MerIndex].MemDummyC == null)
				{
					Transform		DummyC = CGUIPrefabManager.GetInstance.FindChildALL(MemNewCharacterList[MerIndex].MemGameObject.transform, "Dummy_C");
					
					if (DummyC != null)
					{
						MemNewCharacterList[MerIndex].MemDummyC = DummyC;
					}
				}
				
				if (MemNewCharacterList[MerIndex].MemDummyDamage == null)
				{
					Transform		DummyDamage = CGUIPrefabManager.GetInstance.FindChildALL(MemNewCharacterList[MerIndex].MemGameObject.transform, "Dummy_DAMAGE");
					
					if (DummyDamage != null)
					{
						MemNewCharacterList[MerIndex].MemDummyDamage = DummyDamage;
					}
				}
				
				// 캐릭터 Attack Dummy 지정
				if (MemNewCharacterList[MerIndex].MemDummyAttack == null)
				{
					Transform		DummyAttack = CGUIPrefabManager.GetInstance.FindChildALL(MemNewCharacterList[MerIndex].MemGameObject.transform, "Dummy_ATTACK");
					
					if (DummyAttack != null)
					{
						MemNewCharacterList[MerIndex].MemDummyAttack = DummyAttack;
					}
				}
				
				// 캐릭터 Box Collider 지정
				if (MemNewCharacterList[MerIndex].MemBoxCollider == null)
				{
					// 콜라이더
					Transform		BoxColli = CGUIPrefabManager.GetInstance.FindChildALL(MemNewCharacterList[MerIndex].MemGameObject.transform, "Box_collider");
					
					if (BoxColli != null)
					{
						// The model's Box_collider child is disabled, made solid and its object
						// deactivated.
						MemNewCharacterList[MerIndex].MemBoxCollider = BoxColli.collider;
						
						MemNewCharacterList[MerIndex].MemBoxCollider.enabled   = false;
						
						MemNewCharacterList[MerIndex].MemBoxCollider.isTrigger = false;
						
						BoxColli.gameObject.SetActive(false);
					}
				}
				
				// 캐릭터 타겟 이펙트 지정
				MemNewCharacterList[MerIndex].AddTargetArrow();
				
				// 캐릭터 BattleHpBar 지정
				MemNewCharacterList[MerIndex].AddBattleHpBarObj();
				
				// 턴 순서 UI 지정
				MemNewCharacterList[MerIndex].AddUIBattleOrder();
				
				// 활성화 몬스터 표시
				MemNewCharacterList[MerIndex].OffUIDummyID();
				
				// 등장 위치
				MemNewCharacterList[MerIndex].MemGameObject.transform.position -= MemNewCharacterList[MerIndex].MemGameObject.transform.forward * MemChangeDistance;
				// The object was just moved MemChangeDistance (8) units back along its forward
				// axis; it runs from there, and the opening step moves it forward to
				// MemCurrentPosition.
				MemNewCharacterList[MerIndex].PlayAnimation("Run");

				// 리스트 추가
				if(MemTeamList.ContainsKey(MemNewCharacterList[MerIndex].MemTeam) == false)
				{
					// Creates the team and group buckets if they are missing, then moves the slot
					// from the old object to the new one.
					MemTeamList.Add(MemNewCharacterList[MerIndex].MemTeam, new Dictionary<int, ArrayList>());
				}
				
				if(MemTeamList[MemNewCharacterList[MerIndex].MemTeam].ContainsKey(MemNewCharacterList[MerIndex].MemGroupNumber) == false)
				{
					MemTeamList[MemNewCharacterList[MerIndex].MemTeam].Add(MemNewCharacterList[MerIndex].MemGroupNumber, new ArrayList());
				}
				//이전 소환수 리스트에서 지워준다.
				MemTeamList[MemChangeCharacterList[MerIndex].MemTeam][MemChangeCharacterList[MerIndex].MemGroupNumber].Remove(MemChangeCharacterList[MerIndex]);

				//새로 소환된 소환수를 넣어준다.
				MemTeamList[MemNewCharacterList[MerIndex].MemTeam][MemNewCharacterList[MerIndex].MemGroupNumber].Add(MemNewCharacterList[MerIndex]);

				// Counts successful creations.
				MemTutorialProgressUpdateMercenaryChangeCnt++;
			}

			// When every slot has been created, it allocates zeroed state and timer arrays, so
			// every slot starts the opening at state 0.
			if(MemTutorialProgressUpdateMercenaryChangeCnt == MemNewCharacterList.Length)
			{
				MemTutorialProgressUpdateMercenaryChangeCnt = 0;
				MemMerCngState = new int[MemNewCharacterList.Length];
				MemChangTime = new float[MemNewCharacterList.Length];
				return true;
			}
			return false;
		}

		bool TutorialProgressOpeningMercenaryChange()
		{
			// Each call advances every slot's state machine by at most one step. The steps are
			// state-changing, so repeated calls are needed until all slots finish.
			int[]	MercenaryList = CTempDataGather.GET_TUTORIAL_MERCENARY_BY_JOB(CPlayerManager.GetInstance.MyPlayerData.MemObjectCode);
			for(int MerIndex = 0; MerIndex < MemNewCharacterList.Length; ++MerIndex)
			{
				CMercenaryBase		Mercenary = COtherXMLParser.GetInstance.GetMercenaryData(MercenaryList[MerIndex]);
				switch(MemMerCngState[MerIndex])
				{
				case 0 :
					// State 0 hides the old ally. Without animation support it is hidden at once;
					// otherwise it waits until "Die" is no longer playing.
					if(MemChangeCharacterList[MerIndex].MemAnimationSupport == null)
					{
						MemChangeCharacterList[MerIndex].MemGameObject.SetActive(false);
						MemChangeCharacterList[MerIndex].OffUIDummyID();
						MemChangTime[MerIndex] = 0;
						MemMerCngState[MerIndex] +=1;
					}
					else
					{
						if(!MemChangeCharacterList[MerIndex].MemAnimationSupport.isPlaying("Die"))
						{
							MemChangeCharacterList[MerIndex].MemGameObject.SetActive(false);
							MemChangeCharacterList[MerIndex].OffUIDummyID();
							MemChangTime[MerIndex] = 0;

							// Every living object with data drops passive skills tied to the
							// removed ally's ID.
							foreach ( CZoneBattle ZoneObject in AllObjectManager.GetInstance.MemObjectList.Values ) 
							{
								if(ZoneObject.GetTotalHP() <= 0)
								{
									continue;
								}
								if(ZoneObject.MemObjectData == null)
								{
									continue;
								}
								ZoneObject.DeletePassiveSkill(MemChangeCharacterList[MerIndex].MemObjectData.MemID);
							}
													
							MemMerCngState[MerIndex]++;
						}
						break;
					}
					break;
				case 1 :
					// The timer advances 16 units per second, so covering the 8-unit distance
					// takes about half a second; at 60 fps that is about 0.27 per frame.
					MemChangTime[MerIndex] += Time.deltaTime * 16;
					if(MemChangTime[MerIndex] >= MemChangeDistance)
					{
						MemChangTime[MerIndex] = 0;
						
						// On arrival the mercenary snaps to its exact slot position, switches to
						// "Wait" and gets a spawn effect as a child at its origin.
						MemNewCharacterList[MerIndex].MemGameObject.transform.position = MemNewCharacterList[MerIndex].MemCurrentPosition;
						MemNewCharacterList[MerIndex].PlayAnimation("Wait");

						UnityEngine.Object		summonEffect = Resources.Load("Effect/00.Prefabs_all/09. Battle/hfx-common-spawn01");

						if (summonEffect != null)
						{
							GameObject			allyCreadj = UnityEngine.Object.Instantiate(summonEffect) as GameObject;

							allyCreadj.transform.parent	        = MemNewCharacterList[MerIndex].MemGameObject.transform;
							allyCreadj.transform.localPosition	= Vector3.zero;
							allyCreadj.transform.localScale     = allyCreadj.transform.localScale;
						}

						MemMerCngState[MerIndex] +=1;
					}
					else
					{
						// The interpolated point lies (8 - timer) units behind the slot; with the
						// timer at 4, it is 4 units back.
						Vector3		Pos = MemNewCharacterList[MerIndex].MemCurrentPosition - MemNewCharacterList[MerIndex].MemGameObject.transform.forward * (MemChangeDistance - MemChangTime[MerIndex]);

						// 레이캐스트 터레인
						RaycastHit RayCastHit3;
						
						// Casts down 1000 units from height 500 against the TerrainB layer to
						// follow the ground; on a miss, the current height is kept.
						Ray RayTarget = new Ray(new Vector3(Pos.x, 500.0f, Pos.z), Vector3.down);
						
						if (Physics.Raycast(RayTarget, out RayCastHit3, 1000.0f, 1 << LayerMask.NameToLayer("TerrainB")))
						{
							MemNewCharacterList[MerIndex].MemGameObject.transform.position = RayCastHit3.point;
						}
						else
						{
							MemNewCharacterList[MerIndex].MemGameObject.transform.position = new Vector3(Pos.x, MemNewCharacterList[MerIndex].MemGameObject.transform.position.y, Pos.z);
						}
					}
					break;
				case 2:
					// State 2 marks the slot 100 and waits; the slot that finds all others at 100
					// starts the summon effect and moves every slot to 3 in one pass.
					MemMerCngState[MerIndex] = 100;
					bool WattingCheck = false;
					for(int a = 0; a < MemMerCngState.Length; ++a)
					{
						if(MemMerCngState[a] == 100)
						{
							continue;
						}
						WattingCheck = true;
						break;
					}
					if(WattingCheck)
					{
						break;
					}
					MemUIStartEffect.BattleStartInitialize(CUIBattleStartEffect.EffectState.Summon);
					MemUIStartEffect.PlayAnimation();

					MemTutorialProgressUpdateMercenaryChangeCnt = 0;
					for(int a = 0; a < MemMerCngState.Length; ++a)
					{
						MemMerCngState[a] = 3;
					}
					break;
				case 3 :
					// State 3 waits until all slots are at 3 and the start effect's
					// IsPlayAnimation returns true, then moves every slot to 4.
					bool EffectCheck = false;
					for(int a = 0; a < MemMerCngState.Length; ++a)
					{
						if(MemMerCngState[a] == 3)
						{
							continue;
						}
						EffectCheck = true;
						break;
					}
					if(EffectCheck)
					{
						break;
					}
					if(MemUIStartEffect.IsPlayAnimation())
					{
						for(int a = 0; a < MemMerCngState.Length; ++a)
						{
							MemMerCngState[a] = 4;
						}
					}
					break;
				case 4 :					

					// 오브젝트 리스트 변경
					AllObjectManager.GetInstance.MemObjectList.Remove(MemNewCharacterList[MerIndex].MemObjectData.MemID);
					// Remove then Add under the shared ID replaces the old ally with the new
					// mercenary in the global object list.
					AllObjectManager.GetInstance.MemObjectList.Add(MemNewCharacterList[MerIndex].MemObjectData.MemID, MemNewCharacterList[MerIndex]);

					// 활성화 몬스터 표시
					MemNewCharacterList[MerIndex].OnUIDummyID();

					// 배틀 UI 세팅
					SetTeamUI(eBattleTeam.MY, MemChangeCharacterList[MerIndex].MemBattleOrder, (int)Mercenary.MemTextureNumber, MemNewCharacterList[MerIndex].MemObjectData.MemID, 30, Mercenary.MemRank, 5, Mercenary.MemGeneralAttack, Mercenary.MemIncreaseAct);
					// Skill UI entries use the index in the mercenary's skill list; skills with no
					// data are skipped but still use up their index.
					for (ushort SkillIndex = 0; SkillIndex < Mercenary.MemSkillList.Count; ++SkillIndex)
					{
						CSkillData		SkillData = COtherXMLParser.GetInstance.GetSkillData(Mercenary.MemSkillList[SkillIndex]);
						
						if (SkillData == null)
						{
							continue;	
						}
						
						// 스킬 리스트 UI 세팅
						SetTeamSkillUI(eBattleTeam.MY, MemNewCharacterList[MerIndex].MemBattleOrder, SkillIndex, MemNewCharacterList[MerIndex].MemObjectData.MemID, Mercenary.MemSkillList[SkillIndex], SkillData.MemIncreaseactTime, SkillData.MemImageNum);
					}

					// If the replaced ally was the player's own character, the camera follows the
					// new mercenary.
					if(MemChangeCharacterList[MerIndex] is CZoneBattleMyChar)
					{
						CGameCameraManager.GetInstance.MemCurrentCamera.GetComponent<CCameraZoom>().MemTarget = MemNewCharacterList[MerIndex].MemGameObject;
					}

					
					// State 5 matches no case, so a finished slot stays idle while the others
					// catch up.
					MemMerCngState[MerIndex] ++;
					MemTutorialProgressUpdateMercenaryChangeCnt++;
					break;
				}
			}
			// Completes when all slots have passed state 4.
			return (MemTutorialProgressUpdateMercenaryChangeCnt == MemNewCharacterList.Length);
		}

		//////////////////////////////////////////////////////////////////////////////////////////
		// public
		protected override bool ProgressStart()
		{
			return base.ProgressStart();
		}

		// 배틀 리소스 해제
		public override void Release()
		{
			base.Release();
		}

		public int GetTutorialSlot()
		{
			int Slot = 0;
			// Maps the stored tutorial slot: 3 gives 3, 2 gives 1, 11 gives 2, and any other value
			// gives 0.
			switch(MemTutorialSlot)
			{
				case 3:
					Slot = 3;
					break;
				case 2:
					Slot = 1;
					break;
				case 11:
					Slot = 2;
					break;
			}
			return Slot;
		}

		//////////////////////////////////////////////////////////////////////////////////////////
		// 메시지 핸들러
		public override void EvtRecvMessage(eEVT_BATTLE message_, System.Object value0_, System.Object value1_, System.Object value2_)
		{
			switch (message_)
			{
			case eEVT_BATTLE.ATTACK_END :		// 공격 끝 (중요! 캐릭터당 한번이라도 공격을 해야 여기에 들어온다.)
				// Each tutorial case is skipped while a manager exists but its battle is not
				// running. These cases use break, so the base handler still receives the message.
				if(MemTutorialManager != null && MemTutorialManager.MemBattleIng == false)
				{
					break;
				}
				CZoneBattle			ZoneObject = value0_ as CZoneBattle;
				
				if (ZoneObject == null)
				{
					// The only path that returns early: an ATTACK_END without a battle object
					// never reaches the base handler.
					return;
				}
				
				if (ZoneObject.MemTeam == eBattleTeam.MY)
				{
					// An own-team ATTACK_END after a handled attack clears the waiting text and
					// resets the cycle, so the next select is handled again.
					if(MemEndCheck)
					{	
						MemTutorialManager.WaitClear();
						MemEndCheck		= false;
						MemOneSelect	= false;
						MemOneAttack	= false;
						// After a special attack, all turns pause and MemMentTime makes the turn
						// update wait for the manager's text to end.
						if(MemSpecialCheck)
						{
							MemSpecialCheck = false;
							PauseTurnAll();	
							MemMentTime = true;
						}
					}
				}
				break;

			case eEVT_BATTLE.ATTACK_SKILL :		// 일반 공격 시작
				if(MemTutorialManager != null && MemTutorialManager.MemBattleIng == false)
				{
					break;
				}
				// Counts only the first attack after a select; attacks with no prior select, or
				// repeats, are ignored.
				if(MemOneAttack)
				{
					break;
				}
				if(MemOneSelect == false)
				{
					break;
				}
				MemOneAttack = true;

				MemEndCheck = true;

				MemTutorialManager.SubTextOff();
				break;

			case eEVT_BATTLE.ATTACK_SELECT :
				if(MemTutorialManager != null && MemTutorialManager.MemBattleIng == false)
				{
					break;
				}
				// Only the first select in a cycle is handled; a special select also marks the
				// cycle as special.
				if(MemOneSelect)
				{
					break;
				}

				MemOneSelect = true;

				MemTutorialManager.WaitClear();
				break;

			case eEVT_BATTLE.ATTACK_SPECIAL_SELECT :
				if(MemTutorialManager != null && MemTutorialManager.MemBattleIng == false)
				{
					break;
				}
				if(MemOneSelect)
				{
					break;
				}
				MemOneSelect = true;
				MemSpecialCheck = true;
				MemTutorialManager.WaitClear();
				break;
				
			// The tutorial does nothing here beyond the shared guard.
			case eEVT_BATTLE.UI_FILL_SPECIAL_GAUGE:
				if(MemTutorialManager != null && MemTutorialManager.MemBattleIng == false)
				{
					break;
				}
				break;

				case eEVT_BATTLE.ATTACK_SPECIAL:
					if(MemTutorialManager != null && MemTutorialManager.MemBattleIng == false)
					{
						break;
					}
					if(MemOneAttack)
					{
						break;
					}
					if(MemOneSelect == false)
					{
						break;
					}
					MemOneAttack = true;
					
					MemEndCheck = true;

					MemTutorialManager.SubTextOff();
					break;

			case eEVT_BATTLE.TARGET_DAMAGE :
			{

				CEvtBattleTargetDamageData	EvtData = value0_ as CEvtBattleTargetDamageData;		// 해당 캐릭터 타입
				
				if (EvtData == null)
				{
					break;
				}

										
				// Damage to an allied target restores it to full HP right away, so allies do not
				// lose HP in the tutorial battle.
				if (EvtData.MemTargetObj.MemTeam == eBattleTeam.ENEMY)
				{
					break;
				}
				//아군이 맞았다!
				EvtData.MemTargetObj.SetTotalHP(EvtData.MemTargetObj.GetTotalMaxHP());			
				break;
			}
			case eEVT_BATTLE.TARGET_DIE :
			{
				CEvtBattleTargetDieData	EvtData = value0_ as CEvtBattleTargetDieData;		// 해당 캐릭터 타입
				
				if (EvtData == null)
				{
					break;
				}
				
				// Counts by the attacker's team, not the target's, so own-team kills raise
				// MemDieCount.
				CZoneBattle			ZoneObjet = EvtData.MemAttackObj;
				
				if (ZoneObjet.MemTeam == eBattleTeam.MY)
				{
					MemDieCount ++;
					DieCountCheck();
				}

				break;
			}
			}
			 
			// Every message that reaches here, handled above or not, is passed on to the base
			// battle manager.
			base.EvtRecvMessage(message_, value0_, value1_, value2_);
		}

		void DieCountCheck()
		{
			if(MemDieCount >= 4)
			{

			}
		}

		//턴 설정
		protected override void UpdateActionTurnTime()
		{
			// While a special-attack text is showing, no time advances; the hold ends when the
			// manager reports that the text has ended.
			if(MemMentTime)
			{
				if(MemTutorialManager.GetMentEnd())
				{
					MemMentTime = false;
				}
				return;
			}

			// The manager's battle-end flag resumes all turns and clears the manager's running,
			// end, action and pause flags together.
			if(MemTutorialManager != null && MemTutorialManager.GetBattleEnd())	// true 연출 종료
			{
				RemainTurnAll();
				MemTutorialManager.MemBattleIng = false;
				MemTutorialManager.SetBattleEnd(false);
				MemTutorialManager.SetBattleAction(false);
				MemTutorialManager.SetBattlePause(false);
			}

			// While paused, turns resume only in a running tutorial battle whose presentation
			// handshake has finished; otherwise the frame ends here.
			if (IsPauseTurnAll())	// 턴이 정지 되어 있다면.
			{
				if (MemTutorialManager == null)
				{
					return;
				}
				if (MemTutorialManager.MemBattleIng == false )
				{
					return;
				}

				if (TutorialActionEnd())
				{
					RemainTurnAll();
				}
				return;
			}

			// Each active object adds the frame time to its turn timer. Its gauge ratio is the
			// timer divided by TotalDate, capped by Mathf.Min against TotalDate itself. With
			// TotalDate 4 and 2 seconds passed, the ratio is 0.5.
			foreach ( CZoneBattle ZoneObject in AllObjectManager.GetInstance.MemObjectList.Values ) 
			{
				// 몬스터 객체 초기화 않했다면,,,
				if (ZoneObject.MemObjectData == null)
				{
					continue;	
				}
				
				// 몬스터가 죽어있다면 담 객체..
				if (ZoneObject.GetTotalHP() <= 0)
				{
					continue;	
				}
				
				// 턴이 멈추어 있으면 다음 객체..
				if (ZoneObject.MemIsPauseActionTime)
				{
					continue;	
				}
				
				// 활성 행동을 통상 상태..
				if (ZoneObject.GetBuffState(eBATTLE_BUFF.FREEZING) == true)
				{
					continue;		
				}
				
				// 기절
				if (ZoneObject.GetBuffState(eBATTLE_BUFF.STUN) == true)
				{
					continue;		
				}

				// ------------------------------------------------------------------------------------
				
				// 현재 턴 시간
				ZoneObject.MemActCurrentTime += Time.deltaTime;
				
				// 비율로 막대 그래프 출력
				float	RatePrecent = Mathf.Min(ZoneObject.MemAction.TotalDate, ZoneObject.MemActCurrentTime / ZoneObject.MemAction.TotalDate);
				
				// 정해진 행동 시간이 됐다.
				if (ZoneObject.MemAction.TotalDate <= ZoneObject.MemActCurrentTime)
				{
					// 턴 초기화
					ZoneObject.MemActCurrentTime   = 0;
					// The ratio is computed before this reset, so the gauge gets the full value on
					// the frame the turn comes up. The object then stops accumulating until its
					// action clears MemIsPauseActionTime.
					ZoneObject.MemIsFullActionTime = true;
					ZoneObject.MemIsPauseActionTime = true;

					switch (ZoneObject.MemTeam)
					{
					case eBattleTeam.MY :
						// In auto mode an ally acts at once; otherwise the skill and portrait UI
						// open for the player.
						if (CPlayerManager.GetInstance.MemIsAuto)
						{
							{
								AutoSkill(ZoneObject.MemTeam, ZoneObject.MemGroupNumber, (int)ZoneObject.MemBattleOrder);

								MemBattleUI.AutoTurnResultOnChar(ZoneObject.MemBattleOrder);
							}
						}
						else
						{	
							MemBattleUI.TurnResultOnSkillList(ZoneObject.MemTeam, ZoneObject.MemBattleOrder);
							MemBattleUI.TurnResultOnChar(ZoneObject.MemTeam, ZoneObject.MemBattleOrder);

							// For the first three manual turns, all turns pause. The manager
							// learns which slot is acting, and a presentation starts if the
							// tutorial battle is running.
							if(MemTestCnt <= 2)
							{
								PauseTurnAll();	
								
								MemTestCnt ++;

								MemTutorialManager.SetBattleSlot(ZoneObject.MemBattleOrder);

								//연출이 필요하다면
								if(MemTutorialManager.MemBattleIng)
								{
									TutorialActionStart();
								}
							}
						}
						break;
					// Enemies always act through AutoSkill.
					case eBattleTeam.ENEMY :
						AutoSkill(ZoneObject.MemTeam, ZoneObject.MemGroupNumber, (int)ZoneObject.MemBattleOrder);
						
						MemBattleUI.TurnResultOnChar(ZoneObject.MemTeam, ZoneObject.MemBattleOrder);
						
						break;
					}
					
					// 턴 이미지 변경
					ZoneObject.TurnOnUIBattleOrder();
					
					// 왼쪽 초상화 - 차례 연출(커짐)
					MemBattleUI.StartAniTurnEnding(ZoneObject.MemTeam, ZoneObject.MemBattleOrder);

				}
				
				// 왼쪽 출상화 - 진행 게이지를 표시한다.
				MemBattleUI.SetUITurnPositonX(ZoneObject.MemTeam, ZoneObject.MemBattleOrder, RatePrecent);
			}
		}

	}
}
