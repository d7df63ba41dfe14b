/*
 * Builds the staged action lists for four zone attacks: plain and special close-range attacks,
 * where the attacker runs to a point near a target and back, and plain and special ranged attacks,
 * where the attacker stays in place and turns toward the target. Each Initialize first runs the
 * base initialization. It then scans the target list for a live target's position and registers
 * animation, check, move, rotate, delay and effect actions through AddIndexAction under numbered
 * stages. Each list ends with a move back to the attacker's MemCurrentPosition and a "Wait"
 * animation. The close-range variants also read a named child transform of the attacker to decide
 * how far short of the target it stops.
 */
using System;
using System.Collections;
using UnityEngine;

namespace ObleBex
{
	//====================================================================================
	// 지역 근접형 공격 액션 처리 Object
	//------------------------------------------------------------------------------------
	internal class CBattlShortAttackAction : CBattleBaseAction, IBattleAction
	{
		//================================================================================
		public CBattlShortAttackAction() : base()
		{
		}

		//================================================================================
		public override bool Initialize(CSkillData skillData_, CZoneBattle actionObject, ArrayList tarketObjectList_)
		{
			// A false result from the base initialization stops setup before any stage action is
			// queued, and that false is returned to the caller.
			if(!base.Initialize(skillData_, actionObject, tarketObjectList_))
				return false;

			// Stays at Vector3.zero when no entry in the list passes the filters below.
			Vector3 targetCurrentPosition = Vector3.zero;

			// 타겟중 가장 가까이 있는 타겟 찾기
			float distance = -1.0f;
			// 타겟 포지션 구하기
			foreach(CBattleTargetInfo targetInfo in tarketObjectList_)
			{
				// Null entries, entries without a battle object, and targets whose total HP is
				// zero or less are skipped, so only living targets can set the approach point.
				if(targetInfo == null)
					continue;

				if(targetInfo.MemBattleObject == null)
					continue;

				if(targetInfo.MemBattleObject.GetTotalHP() <= 0.0f)	// 죽은 사람 대상으로 공격하지 않도록 처리
					continue;

				float tempDistance = Vector3.Distance(targetInfo.MemBattleObject.MemGameObject.transform.position, actionObject.MemGameObject.transform.position);

				// distance starts at -1, so the first live target is always taken. After that, a
				// target is taken only when it is at least as close as the best so far, so on a
				// tie the later entry wins. Example: live targets at 5, 3 and 3 give the position
				// of the third.
				if(0.0f < distance && distance < tempDistance)
					continue;

				targetCurrentPosition = targetInfo.MemBattleObject.MemGameObject.transform.position;
				// distance is reused below as the upper bound of the stand-off, so it must hold
				// the chosen target's distance here.
				distance = tempDistance;
			}

			// 공격자, 피격자 몬스터 간격 적절하게 처리하기
			Transform[] childTransformList = actionObject.MemGameObject.GetComponentsInChildren<Transform>();
			Vector3 gap = Vector3.zero;
			foreach(Transform child in childTransformList)
			{
				// A child counts only if its name contains Dummy_DEST and exactly equals the
				// skill's MemDummyDestName. The first match ends the search.
				if(!child.name.Contains("Dummy_DEST"))
					continue;

				if(skillData_.MemDummyDestName == child.name)
				{
					// gap runs from the dummy marker to the attacker's root, so its length is how
					// far that marker sits from the attacker's pivot. With no matching child it
					// stays zero.
					gap = actionObject.MemGameObject.transform.position - child.position;
					break;
				}
			}

			// 몬스터 몸 사이즈 만큼 뒤로 보내기
			Vector3 originPosition = actionObject.MemGameObject.transform.position;
			// Caps the stand-off at the chosen target's distance, so for a live target the stop
			// point never lies behind the attacker's start. Example: a target 10 away with a gap
			// length of 2 gives 2, while a gap length of 15 gives 10, which stops the attacker at
			// its start.
			distance = Mathf.Min(distance, gap.magnitude);
			// Pulls the approach point back toward the attacker along the line from attacker to
			// target. Example: origin (0,0,0), target (10,0,0) and a stand-off of 2 give (8,0,0).
			// With no matching dummy the stand-off is 0, and the attacker moves onto the target's
			// own position.
			targetCurrentPosition -= (targetCurrentPosition - originPosition).normalized * distance;

			// Indx1 - 달리기 모션
			base.AddIndexAction(1, new CAnimationAction(actionObject, "Run"));

			// Indx1 - 이동, 회전, 액션실행
			base.AddIndexAction(1, new CMoveAction(actionObject, targetCurrentPosition, 0.2f));
			base.AddIndexAction(1, new CRotateAction(actionObject, targetCurrentPosition, 0.1f));

			// Indx2 - 공격모션
			base.AddIndexAction(2, new CAnimationAction(actionObject, skillData_.MemSkillAnimationType, skillData_.MemSoundID, GetUITextEffect(skillData_)));
			// The attack clip and a check on the same clip share stage 2. Here the check's last
			// argument is false, while the ranged attacks pass true.
			base.AddIndexAction(2, new CAnimationCheckAction(actionObject, skillData_.MemSkillAnimationType, false));

			// Indx2 - 이팩트
			CEffectData effectData = COtherXMLParser.GetInstance.GetEffectData(skillData_.MemSkillCode);
			// Effect data is looked up by skill code. Without an entry, the stage runs with no
			// effect action.
			if(effectData != null)
			{
				// The effect is aimed at the first entry of the original list, not at the nearest
				// live target chosen above. The indexer throws if the list is empty.
				base.AddIndexAction(2, new CEffectAction(actionObject, effectData.MemEffectName, effectData.MemEffectType, (tarketObjectList_[0] as CBattleTargetInfo).MemBattleObject, effectData.MemStartDummyName, effectData.MemRotation, effectData.MemSndID));
			}

			// Indx3 - 자리 재배치
			targetCurrentPosition = actionObject.MemCurrentPosition;
			// The return move goes to the stored MemCurrentPosition, not to the transform position
			// read above as originPosition.
			base.AddIndexAction(3, new CMoveAction(actionObject, targetCurrentPosition, 0.1f));

			// Indx4 - 대기모션
			base.AddIndexAction(4, new CRotateAction(actionObject, 0.1f));
			// Stage 4 turns the attacker and restores the Wait clip after the return move, which
			// has a stage to itself.
			base.AddIndexAction(4, new CAnimationAction(actionObject, "Wait"));

			return true;
		}
	}

	//====================================================================================
	// 지역 원거리형 공격 액션 처리 Object
	//------------------------------------------------------------------------------------
	internal class CBattlLongAttackAction : CBattleBaseAction, IBattleAction
	{
		//================================================================================
		public CBattlLongAttackAction() : base()
		{
		}

		//================================================================================
		public override bool Initialize(CSkillData skillData_, CZoneBattle actionObject, ArrayList tarketObjectList_)
		{
			if(!base.Initialize(skillData_, actionObject, tarketObjectList_))
				return false;

			// The ranged attack has no move toward the target, so this position is used only by
			// the stage 1 rotation.
			Vector3 targetCurrentPosition = Vector3.zero;

			float distance = -1.0f;
			// 타겟 포지션 구하기
			foreach(CBattleTargetInfo targetInfo in tarketObjectList_)
			{
				if(targetInfo == null)
					continue;

				if(targetInfo.MemBattleObject == null)
					continue;

				// Dead targets are skipped here as well, so the attacker never turns to face a
				// target with no HP left.
				if(targetInfo.MemBattleObject.GetTotalHP() <= 0.0f)	// 죽은 사람 대상으로 공격하지 않도록 처리
					continue;

				float tempDistance = Vector3.Distance(targetInfo.MemBattleObject.MemGameObject.transform.position, actionObject.MemGameObject.transform.position);

				if(0.0f < distance && distance < tempDistance)
					continue;

				targetCurrentPosition = targetInfo.MemBattleObject.MemGameObject.transform.position;
			}

			// Indx1 - 회전
			base.AddIndexAction(1, new CRotateAction(actionObject, targetCurrentPosition, 0.1f));

			// Indx2 - 공격모션
			base.AddIndexAction(2, new CAnimationAction(actionObject, skillData_.MemSkillAnimationType, skillData_.MemSoundID, GetUITextEffect(skillData_)));
			base.AddIndexAction(2, new CAnimationCheckAction(actionObject, skillData_.MemSkillAnimationType, true));

			// Indx2 - 이팩트
			CEffectData effectData = COtherXMLParser.GetInstance.GetEffectData(skillData_.MemSkillCode);
			if(effectData != null)
			{
				// As in the close-range attack, the effect target is the list's first entry,
				// whichever target the rotation faced.
				base.AddIndexAction(2, new CEffectAction(actionObject, effectData.MemEffectName, effectData.MemEffectType, (tarketObjectList_[0] as CBattleTargetInfo).MemBattleObject, effectData.MemStartDummyName, effectData.MemRotation, effectData.MemSndID));
			}

			// Indx3 - 자리 재배치
			base.AddIndexAction(3, new CMoveAction(actionObject, actionObject.MemCurrentPosition, 0.1f));
			// Turns the attacker back after the return move. Unlike the close-range attack, this
			// rotation shares stage 3 with the move instead of getting a stage of its own.
			base.AddIndexAction(3, new CRotateAction(actionObject, 0.1f));

			// Indx4 - 대기모션
			base.AddIndexAction(4, new CAnimationAction(actionObject, "Wait"));

			return true;
		}
	}

	//====================================================================================
	// 지역 특수공격 근접형 공격 액션 처리 Object
	//------------------------------------------------------------------------------------
	internal class CBattleSpecialShortAttackAction : CBattleBaseAction, IBattleAction
	{
		//================================================================================
		public CBattleSpecialShortAttackAction() : base()
		{
		}

		//================================================================================
		public override bool Initialize(CSkillData skillData_, CZoneBattle actionObject, ArrayList tarketObjectList_)
		{
			if(!base.Initialize(skillData_, actionObject, tarketObjectList_))
				return false;

			Vector3 targetCurrentPosition = Vector3.zero;
			// 타겟중 가장 가까이 있는 타겟 찾기
			float distance = -1.0f;
			// width keeps the MemWidthSize of the chosen target and is added to the stand-off
			// below. It stays 0 if no live target is found.
			float width = 0.0f;
			// 타겟 포지션 구하기
			foreach(CBattleTargetInfo targetInfo in tarketObjectList_)
			{
				if(targetInfo == null)
					continue;

				if(targetInfo.MemBattleObject == null)
					continue;

				if(targetInfo.MemBattleObject.GetTotalHP() <= 0.0f)	// 죽은 사람 대상으로 공격하지 않도록 처리
					continue;

				float tempDistance = Vector3.Distance(targetInfo.MemBattleObject.MemGameObject.transform.position, actionObject.MemGameObject.transform.position);

				if(0.0f < distance && distance < tempDistance)
					continue;

				targetCurrentPosition = targetInfo.MemBattleObject.MemGameObject.transform.position;
				width	= targetInfo.MemBattleObject.MemWidthSize;
				distance = tempDistance;
			}

			// 공격자, 피격자 몬스터 간격 적절하게 처리하기
			Transform[] childTransformList = actionObject.MemGameObject.GetComponentsInChildren<Transform>();
			Vector3 gap = Vector3.zero;
			foreach(Transform child in childTransformList)
			{
				if(!child.name.Contains("Dummy_DEST"))
					continue;

				if(skillData_.MemDummyDestName == child.name)
				{
					gap = actionObject.MemGameObject.transform.position - child.position;
					break;
				}
			}

			// 몬스터 몸 사이즈 만큼 뒤로 보내기
			Vector3 originPosition = actionObject.MemGameObject.transform.position;
			// Here the stand-off is the dummy offset plus the target's width, and it is not capped
			// by the target distance as in the plain close-range attack. Example: origin (0,0,0),
			// target (10,0,0), gap length 2 and width 1.5 give a stop point of (6.5,0,0).
			targetCurrentPosition -= (targetCurrentPosition - originPosition).normalized * (gap.magnitude + width);

			// Indx1 - Cb01 모션
			base.AddIndexAction(1, new CAnimationAction(actionObject, "Cb01"));
			// Stage 1 holds the Cb01 clip together with a check action on the same clip, which
			// shifts the run and every later step one stage later than in the plain close-range
			// attack.
			base.AddIndexAction(1, new CAnimationCheckAction(actionObject, "Cb01", false));

			// Indx2 - 이동, 회전, 달리기 모션
			base.AddIndexAction(2, new CMoveAction(actionObject, targetCurrentPosition, 0.2f));
			base.AddIndexAction(2, new CRotateAction(actionObject, targetCurrentPosition, 0.1f));
			// Run is queued after the move and rotate within the same stage, the reverse of the
			// plain close-range attack, which queues Run first.
			base.AddIndexAction(2, new CAnimationAction(actionObject, "Run"));

			// Indx3 - 공격모션
			base.AddIndexAction(3, new CAnimationAction(actionObject, skillData_.MemSkillAnimationType, skillData_.MemSoundID, GetUITextEffect(skillData_)));
			base.AddIndexAction(3, new CAnimationCheckAction(actionObject, skillData_.MemSkillAnimationType, false));

			// Indx3 - 이팩트
			CEffectData effectData = COtherXMLParser.GetInstance.GetEffectData(skillData_.MemSkillCode);
			if(effectData != null)
			{
				// The effect target is the list's first entry, not necessarily the nearest live
				// target the attacker ran to.
				base.AddIndexAction(3, new CEffectAction(actionObject, effectData.MemEffectName, effectData.MemEffectType, (tarketObjectList_[0] as CBattleTargetInfo).MemBattleObject, effectData.MemStartDummyName, effectData.MemRotation, effectData.MemSndID));
			}

			// Indx4 - 자리 재배치
			targetCurrentPosition = actionObject.MemCurrentPosition;
			// The return move uses stage 4 here, because stage 1 is taken by the Cb01 clip.
			base.AddIndexAction(4, new CMoveAction(actionObject, targetCurrentPosition, 0.1f));

			// Indx5 - 대기모션
			base.AddIndexAction(5, new CRotateAction(actionObject, 0.1f));
			base.AddIndexAction(5, new CAnimationAction(actionObject, "Wait"));

			return true;
		}
	}

	//====================================================================================
	// 지역 특수공격 원거리형 공격 액션 처리 Object
	//------------------------------------------------------------------------------------
	internal class CBattleSpecialLongAttackAction : CBattleBaseAction, IBattleAction
	{
		//================================================================================
		public CBattleSpecialLongAttackAction() : base()
		{
		}

		//================================================================================
		public override bool Initialize(CSkillData skillData_, CZoneBattle actionObject, ArrayList tarketObjectList_)
		{
			if(!base.Initialize(skillData_, actionObject, tarketObjectList_))
				return false;

			Vector3 targetCurrentPosition = Vector3.zero;
			float distance = -1.0f;
			// 타겟 포지션 구하기
			foreach(CBattleTargetInfo targetInfo in tarketObjectList_)
			{
				if(targetInfo == null)
					continue;

				if(targetInfo.MemBattleObject == null)
					continue;

				if(targetInfo.MemBattleObject.GetTotalHP() <= 0.0f)	// 죽은 사람 대상으로 공격하지 않도록 처리
					continue;

				float tempDistance = Vector3.Distance(targetInfo.MemBattleObject.MemGameObject.transform.position, actionObject.MemGameObject.transform.position);

				if(0.0f < distance && distance < tempDistance)
					continue;

				targetCurrentPosition = targetInfo.MemBattleObject.MemGameObject.transform.position;
			}

			// Indx1 - 딜레이
			base.AddIndexAction(1, new CDelayAction(0.2f));

			// Indx2 - Cb01 모션, 회전
			base.AddIndexAction(2, new CAnimationAction(actionObject, "Cb01"));
			base.AddIndexAction(2, new CAnimationCheckAction(actionObject, "Cb01", false));
			// The turn toward the target shares stage 2 with the Cb01 clip. In the plain ranged
			// attack the turn has stage 1 to itself.
			base.AddIndexAction(2, new CRotateAction(actionObject, targetCurrentPosition, 0.1f));

			// Indx3 - 공격모션
			base.AddIndexAction(3, new CAnimationAction(actionObject, skillData_.MemSkillAnimationType, skillData_.MemSoundID, GetUITextEffect(skillData_)));
			base.AddIndexAction(3, new CAnimationCheckAction(actionObject, skillData_.MemSkillAnimationType, true));

			// Indx3 - 이팩트
			CEffectData effectData = COtherXMLParser.GetInstance.GetEffectData(skillData_.MemSkillCode);
			// Without braces, only the next statement depends on the null check.
			if(effectData != null)
				base.AddIndexAction(3, new CEffectAction(actionObject, effectData.MemEffectName, effectData.MemEffectType, (tarketObjectList_[0] as CBattleTargetInfo).MemBattleObject, effectData.MemStartDummyName, effectData.MemRotation, effectData.MemSndID));

			// Indx4 - 자리 재배치
			base.AddIndexAction(4, new CMoveAction(actionObject, actionObject.MemCurrentPosition, 0.1f));

			// Indx5 - 대기모션
			base.AddIndexAction(5, new CRotateAction(actionObject, 0.1f));
			// The final stage turns the attacker and restores the Wait clip, as in the other three
			// attacks.
			base.AddIndexAction(5, new CAnimationAction(actionObject, "Wait"));


			return true;
		}
	}
}
