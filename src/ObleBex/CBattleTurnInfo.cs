/*
 * Holds per-turn battle data: a nullable attack ID and a skill code, which the attack variant
 * extends with a list of target entries and a used flag. It also holds a separate record of a
 * selected skill with its image number and targeting enums. Clear resets the ID and skill code,
 * and the attack variant also clears each target entry before emptying its list.
 */
using System;
using System.Collections;

namespace ObleBex
{
	/** 전투턴 정보 처리
	 */
	public class CBattleTurnInfo
	{
		/// <summary>
		/// null means no attack ID is set. Both the parameterless constructor and Clear leave it
		/// null.
		/// </summary>
		public Nullable<UInt64> MemAttackID;
		public	UInt16	MemSkillCode;				// 스킬 코드

		public CBattleTurnInfo()
		{
			MemAttackID	= null;
			MemSkillCode=0;
		}

		public CBattleTurnInfo(UInt64 attid_, UInt16 skillcode_)
		{
			MemAttackID = attid_;
			MemSkillCode = skillcode_;
		}

		public virtual void Clear()
		{
			MemAttackID = null;
			MemSkillCode = 0;
		}
	}

	/**
	 * 공격 스킬에 대한 정보
	 */
	public class CBattleTurnInfoAttack:CBattleTurnInfo
	{
		public bool		MemBattleTurnIsUsed;
		public	ArrayList	MemTargetInfoList;				// 턴 대상자 정보

		public CBattleTurnInfoAttack():
		base()
		{
			MemTargetInfoList = new ArrayList();
			MemBattleTurnIsUsed	= false;
		}

		public CBattleTurnInfoAttack(UInt64 attid_, UInt16 skillcode_):
		base(attid_, skillcode_)
		{
			MemTargetInfoList = new ArrayList();
			MemBattleTurnIsUsed	= false;
		}

		public void AddTargetInfoList(CBattleTargetInfo targetInfo_ )
		{
			MemTargetInfoList.Add(targetInfo_);
		}

		public override void	Clear()
		{
			base.Clear();

			// Each CBattleTargetInfo is cleared before the list itself is emptied. Null entries
			// and entries of any other type become null through the as cast and are skipped.
			for(int idx = 0 ; idx < MemTargetInfoList.Count ; idx ++) {
				CBattleTargetInfo	targetInfo = MemTargetInfoList[idx] as CBattleTargetInfo;
				if(targetInfo == null){
					continue;
				}

				targetInfo.Clear();
			}
			MemTargetInfoList.Clear();
		}
	}

	/**
	 * 선택한 스킬 정보
	 */
	public class CBattleSelectSkill
	{
		public Nullable<UInt64> MemAttackID;
		public	UInt16	MemSkillCode;				// 스킬 코드
		public int		MemImageNum;				// 스킬 Image 번호
		public eBattleTeam MemTargetTeam;			// 타겟 사영진 구분
		public CSkillData.eTargetScope MemTargetScope;			// 타겟 범위 구분
		public CSkillData.eTargetType MemTargetType;			// 타겟 타입 구분

		public CBattleSelectSkill()
		{
			MemAttackID	= null;
			MemSkillCode=0;
		}

		public CBattleSelectSkill(UInt64 attid_, UInt16 skillcode_)
		{
			MemAttackID = attid_;
			MemSkillCode = skillcode_;
		}

		public void	Clear()
		{
			MemAttackID = 0;
			MemSkillCode = 0;
		}
	}
}
