/*
 * Turns queued battle actions into targeted attack messages. Each entry in MemBattleTurnInfo names
 * an attacker. Update, or UpdateWorldBoss for world-boss battles, reads that attacker's current
 * skill, builds the target list from the object registry, raises MemEvtRecvMessage with ATTACK and
 * flags the entry as used so it fires once. Manual selection runs separately through
 * SetSelectSkillInfo. It fires caster-only and all-target skills at once as ATTACK_SKILL. For a
 * single-target skill it shows target arrows and keeps the pending choice in MemSelectSkillInfo
 * until it is cancelled or cleared. While the special-skill state is SPECIAL_PLAY, automatic turn
 * resolution pauses.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


namespace ObleBex{
	public class CBattleTurnManager{
		/// <summary>
		/// Queued CBattleTurnInfoAttack entries, resolved in list order. A sent entry stays in the
		/// list, flagged by MemBattleTurnIsUsed, until RemoveTurn or DeleteBattleTurnInfo takes it
		/// out.
		/// </summary>
		public ArrayList MemBattleTurnInfo;

		/// <summary>
		/// Second queue of attack entries. In this class it is only emptied, and searched and
		/// trimmed by RemoveTurn.
		/// </summary>
		public ArrayList MemBattleTurnSelectedList;

		/// <summary>
		/// Pending manual skill choice. Its MemAttackID is null while no single-target selection is
		/// waiting.
		/// </summary>
		public CBattleSelectSkill MemSelectSkillInfo;

		/// <summary>
		/// Special-skill phase. While it is SPECIAL_PLAY, both update methods return without
		/// resolving turns.
		/// </summary>
		private eBATTLE_SPECIAL_STATE MemBattleTurnState;
		public CZoneBattle	MemSpecialSkillTarget;
		
		/// <summary>
		/// Raised with ATTACK for automatic turns and ATTACK_SKILL for manual ones. It is invoked
		/// without a null check, so a handler has to be subscribed before any turn resolves.
		/// </summary>
		public static event CBattleManager.FucEvtRecvMessage	MemEvtRecvMessage;

		public CBattleTurnManager(){
			MemBattleTurnState = eBATTLE_SPECIAL_STATE.NONE;
			MemSpecialSkillTarget = null;


			MemBattleTurnInfo = new ArrayList();
		
			MemBattleTurnSelectedList = new ArrayList();
			MemSelectSkillInfo = new CBattleSelectSkill();
		}

		public void Initialize(){
			Clear();
		}

		/// <summary>
		/// Resets selection and special state and empties both queues. Initialize calls it, so the
		/// instance can be reused between battles.
		/// </summary>
		public void Clear(){
			MemSpecialSkillTarget = null;
			MemBattleTurnState = eBATTLE_SPECIAL_STATE.NONE;
			MemBattleTurnSelectedList.Clear();
			MemSelectSkillInfo.Clear();

			MemBattleTurnInfo.Clear();
		}

		/// <summary>
		/// Unlike Clear, this also drops the lists and the selection object, so the instance cannot
		/// be used again afterwards.
		/// </summary>
		public void Release(){
			MemSpecialSkillTarget = null;
         MemBattleTurnState = eBATTLE_SPECIAL_STATE.NONE;

			if(MemSelectSkillInfo != null){
				MemSelectSkillInfo.Clear();
				MemSelectSkillInfo = null;
			}
			if(MemBattleTurnSelectedList != null){
				MemBattleTurnSelectedList.Clear();
				MemBattleTurnSelectedList = null;
			}

			if(MemBattleTurnInfo != null){
				MemBattleTurnInfo.Clear();
				MemBattleTurnInfo = null;
			}
		}

		public void Update(){
			DecideBattleTurn();
		}

		/// <summary>
		/// Same flow as DecideBattleTurn, with world-boss targeting rules. The event handler runs
		/// inside the enumeration of MemBattleTurnInfo, so it must not add to or remove from that
		/// list.
		/// </summary>
		public void UpdateWorldBoss(){
			if(eBATTLE_SPECIAL_STATE.SPECIAL_PLAY == GetSpecialSkillState()){
				return;
			}

			if(MemBattleTurnInfo.Count <= 0){
				return;
			}
			
			
			foreach( CBattleTurnInfoAttack attackInfo in MemBattleTurnInfo){
				
				if(attackInfo == null){
					continue;
				}
				
				if(attackInfo.MemBattleTurnIsUsed == true){
					continue;
				}
				
				// Entries must carry an attack id, because reading Value on an empty nullable
				// throws.
				var	battleobj = AllObjectManager.GetInstance.Find(attackInfo.MemAttackID.Value) as CZoneBattle;
				if(battleobj == null){
					continue;
				}
				
				// Monsters act even while targeted; any other attacker waits until nothing targets
				// it.
				if(0 < battleobj.IsTargetedCount && (battleobj as CZoneBattleMonster) == null){
					continue;
				}

				if(battleobj.GetBuffState(eBATTLE_BUFF.STUN) == true){
					continue;
				}
				
				if(battleobj.GetBuffState(eBATTLE_BUFF.FREEZING) == true){
					continue;
				}
				
				
				var	skillCodeNull  = battleobj.GetSelectSkill();
				if(skillCodeNull == null){
					continue;
				}
				
				// The skill is read from the attacker at resolve time, overwriting the code the
				// entry was queued with.
				attackInfo.MemSkillCode = skillCodeNull.Value;
				
				var	skilldata  = COtherXMLParser.GetInstance.GetSkillData(attackInfo.MemSkillCode);

				if(skilldata == null){
					continue;
				}
				
				
				// Targets come from the caster's own team unless the skill aims at enemies, in
				// which case MY and ENEMY are swapped.
				var	checkteam = battleobj.MemTeam;
				if(skilldata.MemTargetTeam == CSkillData.eTargetTeam.ENEMY){
					checkteam = (battleobj.MemTeam == eBattleTeam.MY) ? (eBattleTeam.ENEMY) : (eBattleTeam.MY);
				}
				
				
				var	battleobjList  = AllObjectManager.GetInstance.FindForTeam(checkteam);
				// A continue leaves the entry unused, so it is tried again on the next update.
				if(battleobjList.Count <= 0){
					continue;
				}
				
				if(skilldata.MemTargetScope == CSkillData.eTargetScope.ONE){

					// Single-scope skills target the caster itself.
					attackInfo.MemTargetInfoList.Add(new CBattleTargetInfo(battleobj,0));
				}else if(skilldata.MemTargetScope == CSkillData.eTargetScope.ALL){
					

					if(battleobj.MemTeam == eBattleTeam.MY){

						switch(skilldata.MemSkillKind){
							case (int)CSkillData.eSkillKind.HEAL:
								
								// healCount scores how hurt the caster's group is: +1 below 80% of
								// max HP, and +2 more below 40%. Only members sharing the caster's
								// group number count. A score under 2 cancels the heal. For
								// example, one ally at 50% scores 1 and is dropped, while two
								// allies at 70% score 2, and one at 30% scores 3.
								int healCount = 0;
								
								foreach(CZoneBattle targetobj in AllObjectManager.GetInstance.MemObjectList.Values){
									
									if(checkteam != targetobj.MemTeam){
										continue;
									}
									if(targetobj.MemGroupNumber != battleobj.MemGroupNumber){
										continue;
									}
									if(targetobj.GetTotalHP() <= 0){
										continue;
									}
									
									if(targetobj.IsEmptyActionList() == false){
										continue;
									}
									
									if(targetobj.GetBuffState(eBATTLE_BUFF.FREEZING) == true){
										continue;
									}

									if(targetobj.GetTotalHP() < (targetobj.GetTotalMaxHP() * 0.8f)){
										healCount++;
									}

									if(targetobj.GetTotalHP() < (targetobj.GetTotalMaxHP() * 0.4f)){
										healCount+=2;
									}
									
									attackInfo.MemTargetInfoList.Add(new CBattleTargetInfo(targetobj,0));
								}
								
								if(healCount < 2){
									attackInfo.MemTargetInfoList.Clear();
								}
								break;
							case (int)CSkillData.eSkillKind.BUFF_CLEAR:
								foreach(CZoneBattle targetobj in AllObjectManager.GetInstance.MemObjectList.Values){
									
									if(checkteam != targetobj.MemTeam){
										continue;
									}

									if(targetobj.MemGroupNumber != battleobj.MemGroupNumber){
										continue;
									}
									
									if(targetobj.GetTotalHP() <= 0){
										continue;
									}
									
									if(targetobj.IsEmptyActionList() == false){
										continue;
									}
									
									// Only targets that the buff manager reports through
									// IsCheckDebuff3Sec qualify, and only within the caster's
									// group.
									if(CBattleBuffManager.GetInstance.IsCheckDebuff3Sec(targetobj.MemObjectData.MemID) == false){
										continue;
									}
									
									attackInfo.MemTargetInfoList.Add(new CBattleTargetInfo(targetobj,0));
								}
								
								break;
							default:
								foreach(CZoneBattle targetobj in AllObjectManager.GetInstance.MemObjectList.Values){
									
									if(checkteam != targetobj.MemTeam){
										continue;
									}
									
									if(targetobj.GetTotalHP() <= 0){
										continue;
									}
									
									if(targetobj.IsEmptyActionList() == false){
										continue;
									}
									
									if(targetobj.GetBuffState(eBATTLE_BUFF.FREEZING) == true){
										continue;
									}
									
									
									// Each target's accrued aggro is reset to 0 when it is caught
									// in an all-scope skill.
									targetobj.MemAggro.AccrueData = 0;
									
									attackInfo.MemTargetInfoList.Add(new CBattleTargetInfo(targetobj,0));
								}
								break;
						}

						if(attackInfo.MemTargetInfoList.Count <= 0){
							continue;
						}
					}else{
						
						// Enemy-side casters take every idle, living, unfrozen object of the
						// target team, ignoring group and skill kind.
						foreach( var targetobj in battleobjList){
							var	cbattack = targetobj as CZoneBattle;
							
							if(cbattack.IsEmptyActionList() == false){
								continue;
							}
							
							if(cbattack.GetTotalHP() <= 0){
								continue;
							}
							
							if(cbattack.GetBuffState(eBATTLE_BUFF.FREEZING) == true){
								continue;
							}

							var	attackslot = 0;
							
							attackInfo.MemTargetInfoList.Add(new CBattleTargetInfo(cbattack,attackslot));
						}
						
						
						// This is a return, not a continue: an empty list here stops all remaining
						// entries until the next update.
						if(attackInfo.MemTargetInfoList.Count <= 0){
							return;
						}
					}
				}else{
					
					// rnd is the number of attempts made to find a target band.
					int		targetGroup = 0;
					int		rnd = 5;
					if(battleobj.MemTeam == eBattleTeam.MY){
						CZoneBattle	lowhpbattleobj = null;

						switch(skilldata.MemSkillKind){
							case (int)CSkillData.eSkillKind.HEAL:
								lowhpbattleobj = CompAggroForHeal(checkteam,battleobj.MemGroupNumber);
								break;
							case (int)CSkillData.eSkillKind.BUFF_CLEAR:
								lowhpbattleobj = CompAggroForDebuffClear(checkteam,battleobj.MemGroupNumber);
								break;
							default:
								lowhpbattleobj = CompAggro(checkteam);
								break;
						}

						if(lowhpbattleobj == null){
							continue;
						}
						
						attackInfo.MemTargetInfoList.Add(new CBattleTargetInfo(lowhpbattleobj,0));
					}else{
						// Runs up to five tries. Each try picks a band of 0 or 10, since the
						// integer Random.Range excludes 2, and gathers targets whose MemID lies in
						// [band, band+10); band 10 takes IDs 10 to 19. The first try that finds
						// anyone ends the loop, and every eligible object in that band becomes a
						// target.
						while(0 < rnd--){
							targetGroup = UnityEngine.Random.Range(0,2);
							targetGroup *= 10;
							
							foreach(var targetobj in battleobjList){
								var	cbattack = targetobj as CZoneBattle;
								if(cbattack.MemObjectData == null){
									continue;
								}
								
								if(cbattack.MemObjectData.MemID < (ulong)targetGroup){
									continue;
								}
								
								if((ulong)(targetGroup + 10) <= cbattack.MemObjectData.MemID){
									continue;
								}
								
								if(cbattack.IsEmptyActionList() == false){
									
									continue;
								}
								
								if(cbattack.GetTotalHP() <= 0){
									continue;
								}
								
								if(cbattack.GetBuffState(eBATTLE_BUFF.FREEZING) == true){
									continue;
								}
								
								
								int	targetdepth = 0;
								
								attackInfo.MemTargetInfoList.Add(new CBattleTargetInfo(cbattack,targetdepth));
							}
							
							if(0 < attackInfo.MemTargetInfoList.Count){
								break;
							}
						}
						
						// After five empty tries, the rest of the queue waits for the next update.
						if(attackInfo.MemTargetInfoList.Count <= 0){
							return;
						}
					}					
				}
				
				// Unlike DecideBattleTurn, the caster's accrued aggro is not raised here.
				attackInfo.MemBattleTurnIsUsed = true;
				MemEvtRecvMessage(eEVT_BATTLE.ATTACK,attackInfo,null,null);
			}
		}

		public void DecideWorldBoss(){
		}


		/// <summary>
		/// Handles a manual skill pick and returns false when the caster is missing or dead, the
		/// skill is unknown, or the target team is empty.
		/// </summary>
		public bool SetSelectSkillInfo(ulong id_,ushort skillcode_){

			var	attackerobj = AllObjectManager.GetInstance.Find(id_) as CZoneBattle;
			
			if(attackerobj == null){
				return false;
			}
			
			if(attackerobj.GetTotalHP() <= 0){
				return false;
			}
			var	skilldata  = COtherXMLParser.GetInstance.GetSkillData(skillcode_);
			
			if(skilldata == null){
				return false;
			}
			
			
			eBattleTeam	targetTeam = attackerobj.MemTeam;
			if(skilldata.MemTargetTeam == CSkillData.eTargetTeam.ENEMY){
				targetTeam = (attackerobj.MemTeam == eBattleTeam.MY) ? (eBattleTeam.ENEMY) : (eBattleTeam.MY);
			}
			
			
			ArrayList	battleobjList  = AllObjectManager.GetInstance.FindForTeam(targetTeam);
			if(battleobjList.Count <= 0){
				return false;
			}
			
			CBattleTurnInfoAttack attackInfo = new CBattleTurnInfoAttack(id_,skillcode_);
			
			// Caster-only skills fire immediately. Only target type and scope are written, not the
			// attacker, so IsSelectedSkillInfo is not affected by this path.
			if(skilldata.MemTargetScope == CSkillData.eTargetScope.ONE){
				MemSelectSkillInfo.MemTargetType		= skilldata.MemTargetType;
				MemSelectSkillInfo.MemTargetScope		= skilldata.MemTargetScope;
				
				attackerobj.MemAggro.AccrueData += skilldata.MemAggro;
				
				attackInfo.MemTargetInfoList.Add(new CBattleTargetInfo(attackerobj,0));
				MemEvtRecvMessage(eEVT_BATTLE.ATTACK_SKILL,attackInfo,null,null);
				return true;
			}
			
			// All-scope skills also fire immediately, on every living, idle, unfrozen member of
			// the target team.
			if(skilldata.MemTargetScope == CSkillData.eTargetScope.ALL){
				foreach(var targetobj in battleobjList){
					var	cbattack = targetobj as CZoneBattle;
					if(cbattack.GetTotalHP() <= 0){
						continue;
					}
					
					if(cbattack.IsEmptyActionList() == false){
						continue;
					}
					
					if(cbattack.GetBuffState(eBATTLE_BUFF.FREEZING) == true){
						continue;
					}
					
					// Each accepted target gets its ground effect and a 0.5-second white flash.
					cbattack.PlayAttackGround();
					cbattack.StartShiny(0.5f,Color.white);
					
					cbattack.MemAggro.AccrueData = 0;
					
					attackInfo.MemTargetInfoList.Add(new CBattleTargetInfo(cbattack,0));
				}
				
				// With nothing valid to hit, no event is raised and no selection is recorded.
				if(attackInfo.MemTargetInfoList.Count == 0){
					return false;
				}
				
				MemSelectSkillInfo.MemTargetType		= skilldata.MemTargetType;
				MemSelectSkillInfo.MemTargetScope		= skilldata.MemTargetScope;
				
				attackerobj.MemAggro.AccrueData += skilldata.MemAggro;
				
				MemEvtRecvMessage(eEVT_BATTLE.ATTACK_SKILL,attackInfo,null,null);
				
				
				attackerobj.PlayAttackGround();
				return true;
			}
			
			// Single-target path: marks each selectable target with an arrow. Objects with a
			// positive group number are never offered. The arrow style depends on whether the
			// caster itself is currently targeted.
			foreach(var targetobj in battleobjList){
				var	cbattack = targetobj as CZoneBattle;
				
				if(cbattack.GetTotalHP() <= 0){
					continue;
				}
				
				if(0 < cbattack.MemGroupNumber){
					continue;
				}
				
				if(cbattack.IsEmptyActionList() == false){
					continue;
				}
				
				if(cbattack.GetBuffState(eBATTLE_BUFF.FREEZING) == true){
					continue;
				}
				
				if(0 < attackerobj.IsTargetedCount){
					cbattack.PlayNoTargetArrow();
				}else{
					cbattack.PlayTargetArrow();
				}
			}
			
			
			// The caster steps forward and shows its ready marker. Only this path stores
			// MemAttackID and MemSkillCode, which IsSelectedSkillInfo and CancelSelectSkillInfo
			// check.
			attackerobj.StartFrontMove();
			attackerobj.PlayReadyGround();
			

			MemSelectSkillInfo.MemAttackID			= id_;
			MemSelectSkillInfo.MemSkillCode			= skillcode_;
			MemSelectSkillInfo.MemTargetType		= skilldata.MemTargetType;
			MemSelectSkillInfo.MemTargetTeam		= targetTeam;
			MemSelectSkillInfo.MemTargetScope		= skilldata.MemTargetScope;
			return true;
		}

		/// <summary>
		/// Undoes the pending choice on screen: the caster steps back and loses its ready marker,
		/// and every object that has data loses its target arrow.
		/// </summary>
		public void CancelSelectSkillInfo(){
			if(MemSelectSkillInfo.MemAttackID == null){
				return;
			}

			foreach(CZoneBattle battleobj in AllObjectManager.GetInstance.MemObjectList.Values){
				if(battleobj.MemObjectData == null){
					continue;
				}
				if(battleobj.MemObjectData.MemID == MemSelectSkillInfo.MemAttackID.Value){
					battleobj.StartBackMove();
					battleobj.StopReadyGround();
				}
				
				battleobj.StopTargetArrow();
			}

			MemSelectSkillInfo.Clear();
		}

		/// <summary>
		/// Forgets the choice and the special target without touching any visuals, unlike
		/// CancelSelectSkillInfo.
		/// </summary>
		public void ClearSelectSkillInfo(){
			
			MemSelectSkillInfo.Clear();

			MemSpecialSkillTarget = null;
		}	


		/// <summary>
		/// True only when both an attacker and a non-zero skill code are stored.
		/// </summary>
		public bool IsSelectedSkillInfo(){
			if(MemSelectSkillInfo.MemAttackID == null){
				return false;
			}

			if(MemSelectSkillInfo.MemSkillCode == 0){
				return false;
			}
			
			return true;
		}

		public bool IsUsedSelectedSkill(ulong id_){
			if(MemSelectSkillInfo == null){
				return false;
			}

			// GetValueOrDefault turns a missing id into 0, so with id_ 0 and no selection the
			// first test matches; the null test is what returns false.
			if(id_ != MemSelectSkillInfo.MemAttackID.GetValueOrDefault() || MemSelectSkillInfo.MemAttackID == null){
				return false;
			}

			return true;
		}

		/// <summary>
		/// Clears and removes the first entry for id_ in each queue. Only one entry per list goes
		/// per call.
		/// </summary>
		public void RemoveTurn(ulong id_){
			for( var i = 0 ; i < MemBattleTurnInfo.Count ; i++){
				CBattleTurnInfoAttack	attackinfo = MemBattleTurnInfo[i] as CBattleTurnInfoAttack;
				if(attackinfo == null){
					continue;
				}
				
				if(id_ == attackinfo.MemAttackID.GetValueOrDefault() && attackinfo.MemAttackID != null){
					attackinfo.Clear();
					MemBattleTurnInfo.Remove(attackinfo);
					break;
				}	
			}
			
			for( var i = 0 ; i < MemBattleTurnSelectedList.Count ; i++){
				CBattleTurnInfoAttack	attackinfo = MemBattleTurnSelectedList[i] as CBattleTurnInfoAttack;
				if(attackinfo == null){
					continue;
				}
				
				if(id_ == attackinfo.MemAttackID.GetValueOrDefault() && attackinfo.MemAttackID != null){
					attackinfo.Clear();
					MemBattleTurnSelectedList.Remove(attackinfo);
					break;
				}
			}
		}






	




		/// <summary>
		/// Leaves special-skill mode and removes target arrows from every object.
		/// </summary>
		public void ClearSpecialSkill(){
			MemBattleTurnState		= eBATTLE_SPECIAL_STATE.NONE;
			MemSpecialSkillTarget	= null;

			foreach( CZoneBattle battleobj in AllObjectManager.GetInstance.MemObjectList.Values){
				battleobj.StopTargetArrow();
			}
		}

		/// <summary>
		/// Only the state changes here; targets and visuals are left as they are.
		/// </summary>
		public void SetSelectSpecialSkill(){
			MemBattleTurnState = eBATTLE_SPECIAL_STATE.SPECIAL_READY;
		}

		public eBATTLE_SPECIAL_STATE GetSpecialSkillState(){
			return MemBattleTurnState;
		}

		public void SetSpecialSkillState(eBATTLE_SPECIAL_STATE state_){
			MemBattleTurnState = state_;
		}
		
		/// <summary>
		/// Only idle MY-team objects are reset, so units already acting keep their current movement
		/// and markers.
		/// </summary>
		public void CancelSpecialSkill(){
			MemBattleTurnState		= eBATTLE_SPECIAL_STATE.NONE;

			var	myobjlist = AllObjectManager.GetInstance.FindForTeam(eBattleTeam.MY);
			foreach( CZoneBattle battlobj in myobjlist){
				if(battlobj == null){
					continue;
				}
				
				if(battlobj.IsEmptyActionList() == false){
					continue;
				}
				
				battlobj.StopTargetArrow();
				battlobj.StopReadyGround();
				battlobj.StartBackMove();
			}
			
			if(MemSpecialSkillTarget != null){
				MemSpecialSkillTarget.StopReadyGround();
				MemSpecialSkillTarget = null;
			}
		}
		
		
		
		
		
		
		
		/// <summary>
		/// Resolves each unused queued entry whose caster is untargeted, not stunned or frozen, and
		/// has a known skill. It fills the target list and adds the skill's aggro to the caster
		/// before raising ATTACK. Entries that find no target stay unused and are retried on the
		/// next call.
		/// </summary>
		private void DecideBattleTurn(){
			
			if(eBATTLE_SPECIAL_STATE.SPECIAL_PLAY == GetSpecialSkillState()){
				return;
			}
			
			if(MemBattleTurnInfo.Count <= 0){
				return;
			}
			
			
			foreach( CBattleTurnInfoAttack attackInfo in MemBattleTurnInfo){
				
				if(attackInfo == null){
					continue;
				}
				
				if(attackInfo.MemBattleTurnIsUsed == true){
					continue;
				}
				
				var	battleobj = AllObjectManager.GetInstance.Find(attackInfo.MemAttackID.Value) as CZoneBattle;
				if(battleobj == null){
					continue;
				}
				
				// Casters currently targeted by someone wait.
				if(0 < battleobj.IsTargetedCount){
					continue;
				}

				if(battleobj.GetBuffState(eBATTLE_BUFF.STUN) == true){
					continue;
				}
				
				if(battleobj.GetBuffState(eBATTLE_BUFF.FREEZING) == true){
					continue;
				}
				
				
				var	skillCodeNull  = battleobj.GetSelectSkill();
				if(skillCodeNull == null){
					continue;
				}
				
				attackInfo.MemSkillCode = skillCodeNull.Value;
				
				var	skilldata  = COtherXMLParser.GetInstance.GetSkillData(attackInfo.MemSkillCode);
				
				if(skilldata == null){
					continue;
				}
				
				
				eBattleTeam	targetTeam = battleobj.MemTeam;
				if(skilldata.MemTargetTeam == CSkillData.eTargetTeam.ENEMY){
					targetTeam = (battleobj.MemTeam == eBattleTeam.MY) ? (eBattleTeam.ENEMY) : (eBattleTeam.MY);
				}
				

				if(skilldata.MemTargetScope == CSkillData.eTargetScope.ONE){
					attackInfo.MemTargetInfoList.Add(new CBattleTargetInfo(battleobj,0));
					
				}else if(skilldata.MemTargetScope == CSkillData.eTargetScope.ALL){

					// Same kind rules as in UpdateWorldBoss, but with no group filter, so every
					// qualifying member of the target team counts.
					switch(skilldata.MemSkillKind){
						case (int)CSkillData.eSkillKind.HEAL:
							
							int healCount = 0;
							
							foreach(CZoneBattle targetobj in AllObjectManager.GetInstance.MemObjectList.Values){
								
								if(targetTeam != targetobj.MemTeam){
									continue;
								}
								
								if(targetobj.GetTotalHP() <= 0){
									continue;
								}
								
								if(targetobj.IsEmptyActionList() == false){
									continue;
								}
								
								if(targetobj.GetBuffState(eBATTLE_BUFF.FREEZING) == true){
									continue;
								}
								
								if(targetobj.GetTotalHP() < (targetobj.GetTotalMaxHP() * 0.8f)){
									healCount++;
								}
								
								if(targetobj.GetTotalHP() < (targetobj.GetTotalMaxHP() * 0.4f)){
									healCount+=2;
								}
								
								attackInfo.MemTargetInfoList.Add(new CBattleTargetInfo(targetobj,0));
							}
							
							// Same scoring as in UpdateWorldBoss: a total under 2 empties the
							// list, and the entry is retried later.
							if(healCount < 2){
								attackInfo.MemTargetInfoList.Clear();
							}
							break;
						case (int)CSkillData.eSkillKind.BUFF_CLEAR:
							foreach(CZoneBattle targetobj in AllObjectManager.GetInstance.MemObjectList.Values){
								
								if(targetTeam != targetobj.MemTeam){
									continue;
								}

								
								if(targetobj.GetTotalHP() <= 0){
									continue;
								}
								
								if(targetobj.IsEmptyActionList() == false){
									continue;
								}
								
								if(CBattleBuffManager.GetInstance.IsCheckDebuff3Sec(targetobj.MemObjectData.MemID) == false){
									continue;
								}
								
								attackInfo.MemTargetInfoList.Add(new CBattleTargetInfo(targetobj,0));
							}
							
							break;
						default:
							foreach(CZoneBattle targetobj in AllObjectManager.GetInstance.MemObjectList.Values){
								
								if(targetTeam != targetobj.MemTeam){
									continue;
								}
								
								if(targetobj.GetTotalHP() <= 0){
									continue;
								}
								
								if(targetobj.IsEmptyActionList() == false){
									continue;
								}
								
								if(targetobj.GetBuffState(eBATTLE_BUFF.FREEZING) == true){
									continue;
								}
								
								
								targetobj.MemAggro.AccrueData = 0;
								
								attackInfo.MemTargetInfoList.Add(new CBattleTargetInfo(targetobj,0));
							}
							break;
					}
					
					if(attackInfo.MemTargetInfoList.Count <= 0){
						continue;
					}
					
					
					
				}else{
					
					// Heal and debuff-clear pass group 0, so only group-0 members are candidates.
					// Other kinds use the aggro draw.
					CZoneBattle	lowhpbattleobj = null;
					switch(skilldata.MemSkillKind){
						case (int)CSkillData.eSkillKind.HEAL:
							lowhpbattleobj = CompAggroForHeal(targetTeam,0);
							break;
						case (int)CSkillData.eSkillKind.BUFF_CLEAR:
							lowhpbattleobj = CompAggroForDebuffClear(targetTeam,0);
							break;
						default:
							lowhpbattleobj = CompAggro(targetTeam);
							break;
					}

					if(lowhpbattleobj == null){
						continue;
					}

					attackInfo.MemTargetInfoList.Add(new CBattleTargetInfo(lowhpbattleobj,0));
					
					
					
				}
				
				
				// The caster's accrued aggro grows by the skill's aggro value.
				battleobj.MemAggro.AccrueData += skilldata.MemAggro;
				
				
				// Flagging before raising keeps the entry from firing twice; it stays in the list.
				attackInfo.MemBattleTurnIsUsed = true;
				MemEvtRecvMessage(eEVT_BATTLE.ATTACK,attackInfo,null,null);
			}
		}

		/// <summary>
		/// Performs no HP comparison. It returns the last qualifying object in registry order, or
		/// null if none qualifies. Frozen objects are not filtered out here.
		/// </summary>
		private CZoneBattle CompAggroForDebuffClear(eBattleTeam targetteam_,int attackgruopNum_){
			CZoneBattle	lowhpbattleobj = null;
			
			foreach( CZoneBattle battleObj in AllObjectManager.GetInstance.MemObjectList.Values){
				
				
				if(targetteam_ != battleObj.MemTeam){
					continue;
				}

				if(attackgruopNum_ != battleObj.MemGroupNumber){
					continue;
				}

				if(battleObj.GetTotalHP() <= 0){
					continue;
				}
				
				if(battleObj.IsEmptyActionList() == false){
					continue;
				}
				
				if(CBattleBuffManager.GetInstance.IsCheckDebuff3Sec(battleObj.MemObjectData.MemID) == false){
					continue;
				}
				
				
				
				
				lowhpbattleobj = battleObj;
				
			}
			
			return lowhpbattleobj;
		}

		
		/// <summary>
		/// Returns the qualifying object with the lowest current HP, in absolute points rather than
		/// ratio; on a tie the earlier one is kept. Returns null when nobody qualifies.
		/// </summary>
		private CZoneBattle CompAggroForHeal(eBattleTeam targetteam_,int attackgruopNum_){
			CZoneBattle	lowhpbattleobj = null;
			
			foreach( CZoneBattle battleObj in AllObjectManager.GetInstance.MemObjectList.Values){
				
				
				if(targetteam_ != battleObj.MemTeam){
					continue;
				}
				
				if(attackgruopNum_ != battleObj.MemGroupNumber){
					continue;
				}


				if(battleObj.GetTotalHP() <= 0){
					continue;
				}
				
				if(battleObj.IsEmptyActionList() == false){
					continue;
				}
				
				if(battleObj.GetBuffState(eBATTLE_BUFF.FREEZING) == true){
					continue;
				}


				// With max HP 100, an HP of 70 passes (70 is not above 70) and 71 is skipped.
				if(battleObj.GetTotalMaxHP() * 0.7f < battleObj.GetTotalHP()){
					continue;
				}


				
				
				if(lowhpbattleobj == null){
					lowhpbattleobj = battleObj;
					continue;
				}
				
				lowhpbattleobj = (battleObj.GetTotalHP() < lowhpbattleobj.GetTotalHP()) ? (battleObj) : (lowhpbattleobj);
			}
			
			return lowhpbattleobj;
		}

		
		
		
		/// <summary>
		/// Weighted random pick on the target team, using each candidate's MemAggro.TotalDate as
		/// its weight. The winner's accrued aggro is reset to 0.
		/// </summary>
		public CZoneBattle CompAggro(eBattleTeam targetteam_){
			int		totalAggro	= 0;
			ArrayList	tempTargetList = new ArrayList();
			foreach( CZoneBattle battleObj in AllObjectManager.GetInstance.MemObjectList.Values){
				
				
				if(targetteam_ != battleObj.MemTeam){
					continue;
				}

				if(battleObj.GetTotalHP() <= 0){
					continue;
				}
				
				if(battleObj.IsEmptyActionList() == false){
					continue;
				}
				
				if(battleObj.GetBuffState(eBATTLE_BUFF.FREEZING) == true){
					continue;
				}

				// Objects for which IsCheckCompHpAndOldDamage reports true are left out of the
				// draw.
				if(battleObj.IsCheckCompHpAndOldDamage()){
					continue;
				}

				totalAggro += battleObj.MemAggro.TotalDate;
				
				tempTargetList.Add(battleObj);
			}

			if(tempTargetList.Count <= 0){
				return null;
			}

			// The integer Random.Range excludes its upper bound, so the roll is 1 to totalAggro−1.
			// With weights 3, 5 and 2 (total 10), rolls 1–3 pick the first, 4–8 the second and 9
			// the third.
			var	rndAggro = UnityEngine.Random.Range(1,totalAggro);
			
			int		tempAggro = 0;

			for(int i = 0 ; i < tempTargetList.Count ; i++){
				var	findTargetObj = tempTargetList[i] as CZoneBattle;

				tempAggro += findTargetObj.MemAggro.TotalDate;
				
				if(tempAggro < rndAggro){
					continue;
				}
				
				findTargetObj.MemAggro.AccrueData = 0;
				
				return findTargetObj;
			}
			
			// Reached when the running sum never reaches the roll.
			return null;
		}

		/// <summary>
		/// True when any queued entry belongs to id_; used and unused entries both count.
		/// </summary>
		public bool IsCheckBattleTurnInfo(ulong id_){
			for( int	i = 0 ; i < MemBattleTurnInfo.Count ; i++){
				var	attackInfo = MemBattleTurnInfo[i] as CBattleTurnInfoAttack;
				
				if(attackInfo == null){
					continue;
				}
				
				if(attackInfo.MemAttackID.Value != id_){
					continue;
				}
				
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// Removes only the first entry for id_, without calling its Clear as RemoveTurn does, and
		/// leaves the selected list alone.
		/// </summary>
		public void DeleteBattleTurnInfo(ulong id_){
			for( int	i = 0 ; i < MemBattleTurnInfo.Count ; i++){
				var	attackInfo = MemBattleTurnInfo[i] as CBattleTurnInfoAttack;
				
				if(attackInfo == null){
					continue;
				}
				
				if(attackInfo.MemAttackID.Value != id_){
					continue;
				}

				MemBattleTurnInfo.RemoveAt(i);
				
				return;
			}
		}
	}
}
