using System;
using System.Collections.Generic;
using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// The logged-in player: the own character (MyPlayerData), the character slots of the account,
	/// the start position for the next town, server time offsets, shop and event state, titles and
	/// the mission reward lists with their "new" counters behind the top-right marks.
	/// </summary>
	public class CPlayerManager
	{
		public const int MaxCharSlot = 4;

		private static CPlayerManager Instance;

		public CMyCharacter MyPlayerData = new CMyCharacter();

		// 캐릭터 슬롯
		public int CharSize = 0;
		public int[] MemCharSlot = new int[MaxCharSlot];
		public bool MemCharFirstLoadFlag = true;

		// 시작 위치
		public Vector3 MemStartPosition = Vector3.zero;
		public Vector3 MemStartForward = Vector3.forward;

		public bool MemIsAuto = false;
		public bool MemSouljemState = false;
		public bool MemReviewReward = false;

		// 서버 시간
		public DateTime MemDayInitTime = DateTime.Now;
		public DateTime MemWeekInitTime = DateTime.Now;
		/// <summary>
		/// Server clock minus device clock, in seconds.
		/// </summary>
		public double MemServerTimeTotalSec = 0;

		// 30일 보너스 카드
		public int Mem30BonusCardCheckCount = 1;
		public int Mem30BonusCardState = 2;
		public long Mem30BonusCardExpireTime = 0;

		// 결제 이벤트
		public List<eEVENT_TYPE> MemBillingEventTypeList = new List<eEVENT_TYPE>();
		public List<uint> MemBillingEventValueList = new List<uint>();
		public List<_stGameEvent> MemEventInfoList = new List<_stGameEvent>();
		public List<CGUIGlitteringBoxEffectData> MemGlitteringBoxEffectDataList = new List<CGUIGlitteringBoxEffectData>();

		// 칭호
		public List<stTitleConditionInfo> MemTitleInfoList = new List<stTitleConditionInfo>();
		public int MemTitleNormalStateCnt = 0;

		// 미션 보상 (접속, 레벨, 던전)
		public List<_stSpesialReward> MemSpecialRewardList = new List<_stSpesialReward>();
		public int MemSpecialRwdAccessCnt = 0;
		public int MemSpecialRwdLevelCnt = 0;
		public int MemSpecialRwdDungeonCnt = 0;

		// 누적/소비 캐쉬 이벤트 보상
		public List<_stEventReward> MemEventCashRewardList = new List<_stEventReward>();
		public int MemAccrueCashEventNewCnt = 0;
		public int MemUsedCashEventNewCnt = 0;

		// 거래소 검색 조건 (100 은 전체)
		public int ExchangeJob = 1;
		public int ExchangeType = 7;
		public int ExchangeRank = 100;
		public int ExchangeOption = 100;
		public int ExchangeEnchant = 100;

		/// <summary>
		/// First shop codes of the three cash product bands; a code minus its band's first code is
		/// the product number in the store.
		/// </summary>
		public int CashCalcueOne = 37;
		public int CashCalcueTwo = 43;
		public int CashCalcueThree = 50;

		public static CPlayerManager GetInstance
		{
			get
			{
				if (null == Instance)
				{
					Instance = new CPlayerManager();
				}
				return Instance;
			}
		}

		/// <summary>
		/// The id of the own character, which is also its key among the world objects.
		/// </summary>
		public uint MyID
		{
			get { return MyPlayerData.MemID; }
		}

		/// <summary>
		/// The soldiers of battle slots 1 to 3, in slot order; empty slots are left out.
		/// </summary>
		public List<CSoldierDataBase> MemMercenaryQuickSlotList
		{
			get
			{
				List<CSoldierDataBase> list_ = new List<CSoldierDataBase>();
				for (int slot_ = 1; slot_ <= cRegistSoldier.MaxSlot; ++slot_)
				{
					CSoldierDataBase data_ = cRegistSoldier.GetInstance.GetData(slot_);
					if (null != data_)
					{
						list_.Add(data_);
					}
				}
				return list_;
			}
		}

		public void ClearCharSlot()
		{
			CharSize = 0;
			for (int i = 0; i < MemCharSlot.Length; ++i)
			{
				MemCharSlot[i] = 0;
			}
		}

		#region 미션 보상

		/// <summary>
		/// Claimable access, level and dungeon rewards.
		/// </summary>
		public int GetTotalSpecialRewardNewCnt
		{
			get { return MemSpecialRwdAccessCnt + MemSpecialRwdLevelCnt + MemSpecialRwdDungeonCnt; }
		}

		/// <summary>
		/// Claimable accrued-cash and used-cash rewards.
		/// </summary>
		public int GetTotalSpecialRewardTwoNewCnt
		{
			get { return MemAccrueCashEventNewCnt + MemUsedCashEventNewCnt; }
		}

		/// <summary>
		/// Moves the counter of the reward's tab when its state changes from oldstate_ to
		/// newstate_: +1 when it becomes claimable (COMPLETED), -1 when it stops being claimable.
		/// </summary>
		public void SetSpecialRewardNewCnt(uint code_, int oldstate_, int newstate_)
		{
			int delta_ = NewCountDelta(oldstate_, newstate_);
			if (0 == delta_)
			{
				return;
			}

			switch (GetMissionRewardType(code_))
			{
				case eMISSION_REWARD_TYPE.ACCESS:
					MemSpecialRwdAccessCnt = Math.Max(0, MemSpecialRwdAccessCnt + delta_);
					break;
				case eMISSION_REWARD_TYPE.LEVEL:
					MemSpecialRwdLevelCnt = Math.Max(0, MemSpecialRwdLevelCnt + delta_);
					break;
				case eMISSION_REWARD_TYPE.DUNGEON:
					MemSpecialRwdDungeonCnt = Math.Max(0, MemSpecialRwdDungeonCnt + delta_);
					break;
			}
		}

		/// <summary>
		/// Merges one reward into the list, replacing the entry with the same code, and moves the
		/// counters by the state change.
		/// </summary>
		public void UpdateSpecialReward(_stSpesialReward reward_)
		{
			int index_ = MemSpecialRewardList.FindIndex(p => p.code == reward_.code);
			int oldstate_ = 0;
			if (index_ < 0)
			{
				MemSpecialRewardList.Add(reward_);
			}
			else
			{
				oldstate_ = MemSpecialRewardList[index_].state;
				MemSpecialRewardList[index_] = reward_;
			}
			SetSpecialRewardNewCnt(reward_.code, oldstate_, reward_.state);
		}

		/// <summary>
		/// Same as SetSpecialRewardNewCnt for the cash event rewards, split into accrued and used
		/// cash by the mission table (by eventtype_ when the table does not know the code: 1 is
		/// accrued cash).
		/// </summary>
		public void SetSpecialRewardTwoNewCnt(uint code_, byte eventtype_, int oldstate_, int newstate_)
		{
			int delta_ = NewCountDelta(oldstate_, newstate_);
			if (0 == delta_)
			{
				return;
			}

			bool accrue_;
			if (null != COtherXMLParser.GetInstance.GetMemMissionRewardData(eMISSION_REWARD_TYPE.AccrueCash, code_))
			{
				accrue_ = true;
			}
			else if (null != COtherXMLParser.GetInstance.GetMemMissionRewardData(eMISSION_REWARD_TYPE.UsedCash, code_))
			{
				accrue_ = false;
			}
			else
			{
				accrue_ = (1 == eventtype_);
			}

			if (accrue_)
			{
				MemAccrueCashEventNewCnt = Math.Max(0, MemAccrueCashEventNewCnt + delta_);
			}
			else
			{
				MemUsedCashEventNewCnt = Math.Max(0, MemUsedCashEventNewCnt + delta_);
			}
		}

		public void UpdateEventCashReward(_stEventReward reward_)
		{
			int index_ = MemEventCashRewardList.FindIndex(p => p.code == reward_.code);
			int oldstate_ = 0;
			if (index_ < 0)
			{
				MemEventCashRewardList.Add(reward_);
			}
			else
			{
				oldstate_ = MemEventCashRewardList[index_].state;
				MemEventCashRewardList[index_] = reward_;
			}
			SetSpecialRewardTwoNewCnt(reward_.code, reward_.eventtype, oldstate_, reward_.state);
		}

		private int NewCountDelta(int oldstate_, int newstate_)
		{
			bool wasNew_ = (oldstate_ == (int)REWARD_STATE.COMPLETED);
			bool isNew_ = (newstate_ == (int)REWARD_STATE.COMPLETED);
			if (isNew_ == wasNew_)
			{
				return 0;
			}
			return isNew_ ? 1 : -1;
		}

		private eMISSION_REWARD_TYPE GetMissionRewardType(uint code_)
		{
			eMISSION_REWARD_TYPE[] types_ = { eMISSION_REWARD_TYPE.ACCESS, eMISSION_REWARD_TYPE.LEVEL, eMISSION_REWARD_TYPE.DUNGEON };
			foreach (eMISSION_REWARD_TYPE type_ in types_)
			{
				if (null != COtherXMLParser.GetInstance.GetMemMissionRewardData(type_, code_))
				{
					return type_;
				}
			}
			return eMISSION_REWARD_TYPE.NONE;
		}

		#endregion
	}
}
