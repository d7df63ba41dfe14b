/*
 * Runs a ranked battle and adjusts how battle events are handled for that mode. Start queues an
 * optional bomb intro, the start animation, the passive-buff steps and the battle start on
 * MemFucActionList. EvtRecvMessage handles damage, death, attack-end and bomb events itself and
 * passes other messages, and cases that break out early, to the base manager. The bomb path links
 * its steps through MemState: ITEM_BUMB sets ENDING when it kills every enemy during READY, and
 * BombEffectDirect then queues a win instead of the normal start.
 */
using System;
using UnityEngine;
using System.Collections;

namespace ObleBex
{
    /// <summary>
    /// Holds a special-skill gauge, its target and its state. None resets all three, Ready and Play
    /// set the state, and Cancle returns the state to SPECIAL_READY rather than NONE.
    /// </summary>
    internal class CBattleSpecialSkillData
    {
        /// <summary>
        /// Gauge capacity, so IsFilledPoint becomes true once POINT reaches 10000 or more.
        /// </summary>
        private const float MemPointMax = 10000f;

        private float MemPoint;
        private CZoneBattle MemTarget;
        private eBATTLE_SPECIAL_STATE MemState;

        public CBattleSpecialSkillData()
        {
            MemTarget = null;
            MemState = eBATTLE_SPECIAL_STATE.NONE;
            MemPoint = 0;
        }

        public float POINT
        {
            get { return MemPoint; }
            set { MemPoint = value; }
        }

        public CZoneBattle TARGET
        {
            get { return MemTarget; }
            set { MemTarget = value; }
        }

        /// <summary>
        /// Read-only, so the state changes only through None, Ready, Play and Cancle.
        /// </summary>
        public eBATTLE_SPECIAL_STATE STATE
        {
            get { return MemState; }
        }

        public void None()
        {
            MemTarget = null;
            MemState = eBATTLE_SPECIAL_STATE.NONE;
            MemPoint = 0;
        }

        public void Ready()
        {
            MemState = eBATTLE_SPECIAL_STATE.SPECIAL_READY;
        }

        public void Play()
        {
            MemState = eBATTLE_SPECIAL_STATE.SPECIAL_PLAY;
        }

        public void Cancle()
        {
            MemState = eBATTLE_SPECIAL_STATE.SPECIAL_READY;
        }

        public bool IsFilledPoint()
        {
            return MemPointMax <= MemPoint;
        }
    }
	/// <summary>
	/// Battle manager for ranked fights, with its own bomb intro effect and ranked battle UI.
	/// </summary>
	public class CBattleRankManager : CBattleManager
	{
        /// <summary>
        /// Special-skill record kept for the enemy side, and CheckPickingTarget checks its state.
        /// </summary>
        private CBattleSpecialSkillData MemEnemySpecialSkillData;
		/// <summary>
		/// World positions for the two bomb effects, indexed by spawn order 0 and 1, paired with
		/// the rotations in MemBombRote.
		/// </summary>
		private Vector3[] MemBombPos = { new Vector3(-3.5f, 0.0f, 4.2f), new Vector3(4.7f, 0.0f, 6.4f) };
		private Vector3[] MemBombRote = { new Vector3(0.0f, 270.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f) };
		/// <summary>
		/// Seconds of elapsed intro time that must pass before effect MemNumber spawns.
		/// BombEffectDirect spawns only indices 0 and 1.
		/// </summary>
		private float[] MemEffectGapTime = { 0.0f, 0.2f, 0.4f, 0.6f, 2.0f };
		/// <summary>
		/// Seconds the bomb intro lasts before its effects are destroyed and the battle moves on.
		/// </summary>
		private float MemEffectLength = 3.6f;
		
		private GameObject MemBombEffect;
		private GameObject[] MemEffectObj = {null, null};
		
		/// <summary>
		/// Time elapsed in the bomb intro and the count of effects spawned so far. BombEffectLoad
		/// resets both.
		/// </summary>
		private float MemNowTime;
		private int MemNumber;
		
	    public CBattleRankManager( CFrameBase.FucUpdateEvent fucEvent_ ) : 
            base (fucEvent_ )
	    {
            MemEnemySpecialSkillData = new CBattleSpecialSkillData();
            // Subscribes this manager to bomb-effect messages. Release must undo it, or the event
            // keeps a reference to this manager.
            CBombEffectKey.MemUIEvtRecvMessage += EvtRecvMessage;
		}

        public override void Initialize()
        {
            base.Initialize();
            MemBattleUI.InitailizeRank();
        }

        /// <summary>
        /// Resets battle state and queues the opening steps. ProgressSetting always runs first, and
        /// the bomb steps take the place of the start animation and passive steps, which
        /// BombEffectDirect queues later itself.
        /// </summary>
        public void Start() 
		{
			// Turns stay paused until the queued steps start the battle.
			PauseTurnAll();
			MemState = CBattleManager.eBattleState.READY;
            MemIsFinalWave = true;

            MemBattleTurnManager.Clear();
            MemFucActionList.Clear();
            
			MemWinLose.Close();
            MemPicking.Clear();

			MemBattleUI.BattleRankOpen();
			MemUIStartEffect.BattleStartInitialize(CUIBattleStartEffect.EffectState.BattleStart);
			
			MemMonsterList.Clear();

            MemFucActionList.AddNewFunList(ProgressSetting);
			
			// With the bomb buff active, the intro must load before it plays, so BombEffectLoad is
			// queued ahead of BombEffectDirect.
			if(CBuffManager.GetInstance.ExpBombBuff)
			{
				MemFucActionList.AddNewFunList(BombEffectLoad);
				MemFucActionList.AddNewFunList(BombEffectDirect);
			}
			else{
				MemFucActionList.AddNewFunList(MemUIStartEffect.PlayAnimation);
				MemFucActionList.AddNewFunList(MemUIStartEffect.IsPlayAnimation);
				MemFucActionList.AddNewFunList(ProgressPassiveBuff);
				MemFucActionList.AddNewFunList(ProgressPassiveBuffUpdate);
				MemFucActionList.AddNewFunList(ProgressPassiveBuffCheck);
				MemFucActionList.AddNewFunList(ProgressPassiveDeBuffUpdate);
				MemFucActionList.AddNewFunList(ProgressPassiveBuffCheck);
				MemFucActionList.AddNewFunList(ProgressStart);
			}

			MemPicking.StartPicking("Monster");
			MemSpecialAttackerCount = 0;
			InitAuto();
		}

        public override void Release()
        {
            // Unsubscribes before the base release, matching the subscription made in the
            // constructor.
            CBombEffectKey.MemUIEvtRecvMessage -= EvtRecvMessage;
            base.Release();
        }

		/// <summary>
		/// A case that ends in return is handled here only, while a case that leaves through break
		/// also reaches base.EvtRecvMessage below, as does any message not listed.
		/// </summary>
		public override void EvtRecvMessage( eEVT_BATTLE message_, object value0_, object value1_, object value2_ )
		{
			switch( message_ )
			{
			case eEVT_BATTLE.TARGET_DAMAGE:
				{
					CZoneBattle	targetObj = null;
					CZoneBattle	attackObj = null;
					
					float		damage		= 0.0f;
					float		specialPoint= 0.0f;

					// TARGET_DAMAGE takes two payload shapes: a bare target with the damage in
					// value1_, or a CEvtBattleTargetDamageData that also carries the attacker and
					// special points.
					if( value0_ is CZoneBattle )
					{
						targetObj	= value0_ as CZoneBattle;
						damage		= Convert.ToSingle( value1_ );
						specialPoint= 0.0f;
					}
					else
					{
						CEvtBattleTargetDamageData data	= value0_ as CEvtBattleTargetDamageData;
						attackObj = data.MemAttackObj;
						targetObj = data.MemTargetObj;
						damage = data.MemDamage;
						specialPoint = data.MemSpecialPoint;
					}
					
					if( targetObj == null )
					{
						return;
					}
					
					MemBattleUI.DamageTarget( targetObj.MemTeam, targetObj.MemBattleOrder );
					
					// If the damaged target can no longer use skills and it owns the skill
					// currently being selected, the selection is dropped in both the turn manager
					// and the UI.
					if( targetObj.CheckNotUseSkill() != string.Empty )
					{
						if( MemBattleTurnManager.IsSelectedSkillInfo() )
						{
							ulong? attackID = MemBattleTurnManager.MemSelectSkillInfo.MemAttackID;

							if( attackID == targetObj.MemObjectData.MemID && attackID != null )
							{
								MemBattleTurnManager.CancelSelectSkillInfo();
								MemBattleUI.CancleSelectedSkill();
							}
						}
					}

					CBattleWorkCamMngr.GetInstance.HitCamera( targetObj.MemGameObject );
				    return;
				}
			case eEVT_BATTLE.TARGET_DIE:
				{
					// All three of data, attacker and target must be present, or the death is
					// ignored without reaching the base handler.
					CEvtBattleTargetDieData data	= value0_ as CEvtBattleTargetDieData;

					if( data == null )
					{
						return;
					}

					CZoneBattle	attackObj = data.MemAttackObj;

					if( attackObj == null )
					{
						return;
					}

					CZoneBattle	targetObj = data.MemTargetObj;
					
					if( targetObj == null )
					{
						return;
					}

					targetObj.Died();
					MemBattleTurnManager.RemoveTurn( targetObj.MemObjectData.MemID );
					MemBattleUI.DieTarget( targetObj.MemTeam, targetObj.MemBattleOrder );

					if( MemBattleTurnManager.MemSelectSkillInfo.MemAttackID.HasValue )
					{
						if( MemBattleTurnManager.MemSelectSkillInfo.MemAttackID == targetObj.MemObjectData.MemID )
						{
							MemBattleTurnManager.CancelSelectSkillInfo();
							MemBattleUI.CancleSelectedSkill();
						}
					}

					// A special skill still waiting (SPECIAL_READY) on the unit that just died
					// cannot go ahead, so paused turns resume and the special is cleared.
					if( MemBattleTurnManager.GetSpecialSkillState() == eBATTLE_SPECIAL_STATE.SPECIAL_READY &&
					    (true == targetObj.Equals( MemBattleTurnManager.MemSpecialSkillTarget )) )
					{
						RemainTurnAll();
						MemBattleUI.CancleSpecialSkill();
						MemSpecialAttackerCount = 0;
						MemBattleTurnManager.ClearSpecialSkill();
					}

					bool isDit = CheckDiedTeam( targetObj.MemTeam );
					if( true == isDit )
					{
						PauseTurnAll();
						// The side whose team was wiped out loses, so IsWIN is false only when the
						// MY team died.
						MemWinLose.IsWIN = ( targetObj.MemTeam == eBattleTeam.MY )? false : true;
						MemFucActionList.AddNewFunList( ProgressEnging );
						MemFucActionList.AddNewFunList( ProgressEnd );

						// When the battle ends, an unplayed special whose target is not the dead
						// unit is also cancelled.
						if( (MemBattleTurnManager.GetSpecialSkillState() != eBATTLE_SPECIAL_STATE.SPECIAL_PLAY) &&
						    !targetObj.Equals( MemBattleTurnManager.MemSpecialSkillTarget ) )
						{
							MemBattleUI.CancleSpecialSkill();
							MemSpecialAttackerCount = 0;
							MemBattleTurnManager.ClearSpecialSkill();
						}
					}

					CBattleWorkCamMngr.GetInstance.HitCamera( targetObj.MemGameObject );
				    return;
				}
			case eEVT_BATTLE.ATTACK_END:
				{
					// Payload: value0_ is the attacker, value1_ the list of CBattleTargetInfo it
					// hit, and value2_ the skill id. A missing attacker or list leaves through
					// break to the base handler.
					CZoneBattle		obj = value0_ as CZoneBattle;
					ArrayList range		= value1_ as ArrayList;
					UInt16 attackId		= Convert.ToUInt16( value2_ );
					CSkillData skill	= COtherXMLParser.GetInstance.GetSkillData( attackId );
					if (obj == null)
					{
						break;
					}

					if (range == null)
					{
						break;
					}
					
					CGameCameraManager.GetInstance.OffSkillCameraOne( obj.MemObjectData.MemID );
					
					for( int i = 0; i < range.Count; ++i )
					{
						CBattleTargetInfo info = range[i] as CBattleTargetInfo;
						if( info == null )
						{
							continue;
						}

						// Dead targets are skipped. Each living target loses one from
						// IsTargetedCount, and this attacker's skill min and max damage are
						// subtracted from its stored totals.
						if( 0 >= info.MemBattleObject.GetTotalHP() )
						{
							continue;
						}

						--info.MemBattleObject.IsTargetedCount;
						if( skill != null )
						{
							info.MemBattleObject.MemOldTotalDamageMin -= skill.GetDamageMin(obj, info.MemBattleObject, obj.MemSkillDamageMinMax);
							info.MemBattleObject.MemOldTotalDamageMax -= skill.GetDamageMax(obj, info.MemBattleObject, obj.MemSkillDamageMinMax);
						}
					}

					// During a special, each finished attack lowers the attacker count, and the
					// last one ends the special. Target infos are cleared, and the return skips
					// the per-attacker UI and RemoveTurn below.
					if (MemBattleTurnManager.GetSpecialSkillState() == eBATTLE_SPECIAL_STATE.SPECIAL_PLAY)
					{
						--MemSpecialAttackerCount;
						if( 0 >= MemSpecialAttackerCount )
						{
							EndSpecialSkill();
						}

						for( int i = 0; i < range.Count; ++i )
						{
							CBattleTargetInfo info = range[i] as CBattleTargetInfo;
							if (info.MemBattleObject == null)
							{
								continue;
							}

							info.Clear();
						}
						return;
					}

					obj.TurnOffUIBattleOrder();
					obj.PlayIncreaseAct();
					if( 0 == obj.MemGroupNumber )
					{
						MemBattleUI.TurnResultOff( obj.MemTeam, obj.MemBattleOrder );

						// Only the player's own group-0 units in the START state mark the skill
						// used and feed the gauge, at 70% of the skill's special point. For
						// example, 100 points adds 70.
						if( eBattleTeam.MY == obj.MemTeam && (CBattleManager.eBattleState.START == MemState))
						{
							MemBattleUI.UsedSelectedSkill( obj.MemBattleOrder, attackId );
							if (null != skill)
							{
								MemBattleUI.SetSpecialSkillPoint( skill.MemSpecialPoint * 0.7f );
							}
						}
					}

					if( MemBattleTurnManager.GetSpecialSkillState() == eBATTLE_SPECIAL_STATE.SPECIAL_READY )
					{
						if( null != MemBattleTurnManager.MemSpecialSkillTarget )
						{
							// flag becomes true if any living MY unit is neither frozen nor
							// stunned. special becomes false if any other unit still has queued
							// actions, or if auto is on and a living MY group-0 unit has full
							// action time.
							bool flag = false;
							bool special = true;
							foreach( CZoneBattle zone in AllObjectManager.GetInstance.MemObjectList.Values )
							{	
								if( 0 >= zone.GetTotalHP() )
								{
									continue;
								}

								if( !zone.IsEmptyActionList() && ( obj.MemObjectData.MemID != zone.MemObjectData.MemID ) ||
									( zone.IsFullActionTime() && CPlayerManager.GetInstance.MemIsAuto && eBattleTeam.MY == zone.MemTeam && ( 0 == zone.MemGroupNumber ) ) )
								{
									special = false;
								}

								if( zone.MemTeam == eBattleTeam.ENEMY )
								{
									continue;
								}

								if( zone.GetBuffState(  eBATTLE_BUFF.FREEZING ) )
								{
									continue;
								}

								if( zone.GetBuffState(  eBATTLE_BUFF.STUN ) )
								{
									continue;
								}

								flag = true;
							}

							// With no MY unit able to act, the special is cancelled, turns resume,
							// and game text 887 is posted as a notice.
							if( !flag )
							{
								RemainTurnAll();
								
								CChatManager.GetInstance.AddNotice(  COtherGameTextXml.GetInstance.GetGameTextData( 887 ) );
								
								MemBattleTurnManager.CancelSpecialSkill();
								MemBattleUI.CancleSpecialSkill();
								MemSpecialAttackerCount = 0;
							}
							else if( special )
							{
								PlaySpecialSkill();
								MemBattleTurnManager.MemSpecialSkillTarget.StopReadyGround();
								MemBattleTurnManager.MemSpecialSkillTarget.PlayAttackGround();
								MemBattleTurnManager.SetSpecialSkillState( eBATTLE_SPECIAL_STATE.SPECIAL_PLAY );
							}
						}
						else
						{
							// With no special target set, the attacker and every living target get
							// their idle cue: MY units move forward and others show a target
							// arrow.
							if( eBattleTeam.MY == obj.MemTeam )
							{
								obj.StartFrontMove();
							}
							else
							{
								obj.PlayTargetArrow();
							}


							for( int i = 0; i < range.Count; ++i )
							{
								CBattleTargetInfo info = range[i] as CBattleTargetInfo;
								if( null == info )
								{
									continue;
								}

								if( 0 >= info.MemBattleObject.GetTotalHP() )
								{
									continue;
								}

								if( eBattleTeam.MY == info.MemBattleObject.MemTeam )
								{
									info.MemBattleObject.StartFrontMove();
								}
								else
								{
									info.MemBattleObject.PlayTargetArrow();
								}
							}
						}
					}
					else if( MemBattleTurnManager.IsSelectedSkillInfo() && MemBattleTurnManager.MemSelectSkillInfo.MemTargetScope == CSkillData.eTargetScope.ONLY )
					{
						ulong? attackID = MemBattleTurnManager.MemSelectSkillInfo.MemAttackID;
						CZoneBattle zone = ( AllObjectManager.GetInstance.Find( attackID.Value ) ) as CZoneBattle;

						if( null != zone )
						{
							foreach( CZoneBattle z in AllObjectManager.GetInstance.MemObjectList.Values )
							{
								if( 0 >= z.GetTotalHP() )
								{
									continue;
								}

								if( MemBattleTurnManager.MemSelectSkillInfo.MemTargetTeam != z.MemTeam )
								{
									continue;
								}

								if( !z.IsEmptyActionList() && ( obj.MemObjectData.MemID != z.MemObjectData.MemID ) )
								{
									continue;
								}

								if( z.GetBuffState(  eBATTLE_BUFF.FREEZING ) )
								{
									continue;
								}

								if( 0 < zone.IsTargetedCount )
								{
									z.PlayNoTargetArrow();
								}
								else
								{
									z.PlayTargetArrow();
								}
							}
						}
					}

					// The attacker's turn entry is removed only on the non-special path, because
					// the special path returned earlier.
					MemBattleTurnManager.RemoveTurn( obj.MemObjectData.MemID );
				    return;
				}
            case eEVT_BATTLE.ITEM_BUMB:
                {

                    // Bomb damage is the integer sum of the MY team's MemAttack.TotalDate divided
                    // by 10. For example, 120 + 95 + 30 = 245 gives 24, applied to each enemy.
                    int damage = 0;
                    ArrayList myTeam = GetTeamList(eBattleTeam.MY, 0);
                    ArrayList enemyTeam = GetTeamList(eBattleTeam.ENEMY, 0);

                    if (null == myTeam)
                    {
                        break;
                    }

                    for (int i = 0; i < myTeam.Count; ++i)
                    {
                        CZoneBattle attacker = myTeam[i] as CZoneBattle;
                        if (null == attacker)
                        {
                            continue;
                        }

                        damage += attacker.MemAttack.TotalDate;
                    }
                    damage /= 10;

                    // Stays true only if every non-null enemy was already dead or is killed by
                    // this bomb.
                    bool end = true;

                    for (int i = 0; i < enemyTeam.Count; ++i )
                    {
                        CZoneBattle defender = enemyTeam[i] as CZoneBattle;

                        if (null == defender)
                        {
                            continue;
                        }

                        CBattleUIEffectManager.GetInstance.Play(eDamageState.Damage,
                                                                defender.MemGameObject.transform,
                                                                damage.ToString());

                        if (0 >= defender.GetTotalHP())
                        {
                            continue;
                        }

                        // HP is floored at zero. A unit reaching zero dies and plays "Die", and
                        // any other unit plays "Damage" and keeps the battle from ending.
                        float hp = defender.GetTotalHP() - damage;

                        if (0.0f >= hp)
                        {
                            hp = 0.0f;
                            defender.Died();
                            defender.MemAnimationSupport.Push("Die");

                            MemBattleUI.DieTarget(defender.MemTeam, defender.MemBattleOrder);
                        }
                        else
                        {
                            end = false;
                            defender.MemAnimationSupport.Push("Damage");

                            MemBattleUI.DamageTarget(defender.MemTeam, defender.MemBattleOrder);
                        }

                        defender.SetTotalHP(hp);
                        defender.SetHpBarObjForFill(hp);
                    }

                    // A full wipe before the battle starts switches to ENDING, which
                    // BombEffectDirect reads to queue the win.
                    if (end && (MemState == CBattleManager.eBattleState.READY))
                    {
                        MemState = CBattleManager.eBattleState.ENDING;
                    }

                    CSoundPlayerManager.GetInstance.OneShotPlay("Boom_01");
                    return;
                }
			}

		    base.EvtRecvMessage(message_, value0_, value1_, value2_ );
		}

        /// <summary>
        /// Re-enters EvtRecvMessage with ATTACK_SPECIAL. This switch has no case for it, so the
        /// base handler runs the special on the current special target.
        /// </summary>
        protected override void PlaySpecialSkill()
        {
            MemBattleUI.StartSpecialSkill();
            EvtRecvMessage(eEVT_BATTLE.ATTACK_SPECIAL, MemBattleTurnManager.MemSpecialSkillTarget, null, null);
        }

        public override bool CheckPickingTarget()
        {
            // No target can be picked while the enemy special is playing.
            if (MemEnemySpecialSkillData.STATE == eBATTLE_SPECIAL_STATE.SPECIAL_PLAY)
            {
                return false;
            }

            return base.CheckPickingTarget();
        }

		/// <summary>
		/// Loads the bomb prefab and resets the intro timer, spawn count and a fresh two-slot
		/// array, which BombEffectDirect sets to null when it finishes. Returns false if the prefab
		/// fails to load.
		/// </summary>
		private bool BombEffectLoad()
		{
			MemBombEffect = Resources.Load("Effect/00.Prefabs_all/05. UI_New/hfx-ui-bombefx01") as GameObject;
			
			if(MemBombEffect != null){
				MemNowTime = 0.0f;
				MemNumber = 0;
				MemEffectObj = new GameObject[2];
				return true;
			}	
			return false;
		}


		/// <summary>
		/// Steps the bomb intro by one call and returns false until it finishes. MemNowTime grows
		/// by Time.deltaTime on each call.
		/// </summary>
		private bool BombEffectDirect()
		{
			// Ends only after 3.6 seconds and both effects spawned. It destroys them, then queues
			// either the win ending or the same start sequence as the non-bomb path of Start.
			if(MemNowTime >= MemEffectLength && MemNumber == 2)
			{
				for(int i=0;i<2;i++){
					GameObject.Destroy(MemEffectObj[i]);
					MemEffectObj[i] = null;
				}
				MemEffectObj = null;
				if( MemState == CBattleManager.eBattleState.ENDING )
				{
					PauseTurnAll();
					MemWinLose.IsWIN = true;
					MemFucActionList.AddNewFunList( ProgressEnging );
					MemFucActionList.AddNewFunList( ProgressEnd );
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
				return true;
			}
			// Spawns the next effect once elapsed time passes its gap. The first needs more than 0
			// seconds, so it spawns on the second call, and the second needs more than 0.2
			// seconds.
			if(MemNowTime > MemEffectGapTime[MemNumber] && MemNumber < 2)
			{
				MemEffectObj[MemNumber] = GameObject.Instantiate(MemBombEffect) as GameObject;
				MemEffectObj[MemNumber].transform.position = MemBombPos[MemNumber];
				MemEffectObj[MemNumber].transform.eulerAngles = MemBombRote[MemNumber];
				MemNumber++;
			}
			MemNowTime += Time.deltaTime;
			return false;
		}

		/// <summary>
		/// After the base passives apply, each enemy passive goes to living units that have object
		/// data. MYTEAM passives apply to the enemy list, which is the enemy's own side, and all
		/// others apply to the player's list.
		/// </summary>
		protected override bool PassiveBuff()
		{
			if( !base.PassiveBuff() )
			{
				return false;
			}

			for( int i = 0; i < CTeamBuffManager.GetInstance.MemEnemyPassiveList.Count; ++i )
			{
				CPassiveSkill buff = CTeamBuffManager.GetInstance.MemEnemyPassiveList[i];
				if( null == buff )
				{
					continue;
				}

				eBattleTeam group = ( buff.MemTargetTeam == CPassiveSkill.eTargetTeam.MYTEAM ) ? eBattleTeam.MY : eBattleTeam.ENEMY;

				if( group == eBattleTeam.MY )
				{
					for( int j = 0; j < MemEnemyTeamList.Count; ++j )
					{
						CZoneBattle obj = MemEnemyTeamList[j] as CZoneBattle;
						if( obj == null )
						{
							continue;
						}
						
						if( obj.GetTotalHP() <= 0 )
						{
							continue;
						}
						
						if( obj.MemObjectData == null )
						{
							continue;
						}
						
						obj.AddPassiveSkill( MemTeamBuffID, buff );
					}
				}
				else
				{
					for( int j = 0; j < MemMyTeamList.Count; ++j )
					{
						CZoneBattle obj = MemMyTeamList[j] as CZoneBattle;
						if( obj == null )
						{
							continue;
						}
						
						if( obj.GetTotalHP() <= 0 )
						{
							continue;
						}
						
						if( obj.MemObjectData == null )
						{
							continue;
						}
						
						obj.AddPassiveSkill( MemTeamBuffID, buff );
					}
				}
			}
			
			return true;
		}
	}
}
