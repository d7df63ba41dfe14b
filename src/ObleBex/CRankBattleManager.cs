using System.Collections.Generic;

namespace ObleBex
{
	/// <summary>
	/// Rank battle state kept from the server's replies: the player's record, the matched
	/// opponent, the revenge list (players who beat this one), the last result (score, streak
	/// bonus, HP bonus) and the flags the town and the windows use to move between rank battle
	/// screens.
	/// </summary>
	public class CRankBattleManager
	{
		private static CRankBattleManager MemInstance;

		public static CRankBattleManager GetInstance
		{
			get
			{
				if (null == MemInstance)
				{
					MemInstance = new CRankBattleManager();
				}
				return MemInstance;
			}
		}

		public CMyRanking MemMyRankingInfo;

		/// <summary>
		/// Score now, and the score before the last battle (the result window shows the change).
		/// </summary>
		public int MemMyScore;
		public int MemBattleBeforeScore;

		/// <summary>
		/// Streak score and HP bonus of the last result.
		/// </summary>
		public int MemContinueScore;
		public int MemWinHpBonus;

		/// <summary>
		/// Honor won in the last battle, and its length in seconds.
		/// </summary>
		public long MemBattleGetHonor;
		public float MemBattleTime;

		/// <summary>
		/// The opponent of the match, and the user shown in the user info window.
		/// </summary>
		public _stBattleUserInfo MemBattleUser;
		public _stUserInformation MemRevengeUser;

		public List<_stCharRankBattleRevenge> MemRevengeUserList;

		/// <summary>
		/// The revenge target chosen for the next match.
		/// </summary>
		public long MemRevengePk;

		public bool MemRankBattleFlag;
		public bool MemRevengeFlag;
		public bool MemRewardFlag;
		public bool MemRankBattleDungeon;

		public bool MemTownNonTouchUI;
		public bool MemTouchStart;
		public bool MemTouchState;
		public bool MemUserInfoFlag;
		public bool MemUserListFlag;

		private CRankBattleManager()
		{
			MemMyRankingInfo = new CMyRanking();
			MemRevengeUserList = new List<_stCharRankBattleRevenge>();
			MemBattleUser = new _stBattleUserInfo();
			MemRevengeUser = new _stUserInformation();
		}

		/// <summary>
		/// The player's record as the rank battle load reply gives it.
		/// </summary>
		public void SetMyRankInfo(_stCharRankBattle data_)
		{
			MemMyRankingInfo.MemScore = data_.score_;
			MemMyRankingInfo.MemWinCount = data_.wincount_;
			MemMyRankingInfo.MemLoseCount = data_.losecount_;
			MemMyRankingInfo.MemWinningCount = data_.winningcount_;
			MemMyRankingInfo.MemLoseingCount = data_.loseingcount_;

			MemMyScore = data_.score_;
			MemBattleBeforeScore = data_.score_;
		}

		/// <summary>
		/// Applies a match result's changes to the revenge list: erased players go, inserted ones
		/// are added (replacing an entry for the same player).
		/// </summary>
		public void RevengeListRefresh(List<_stCharRankBattleRevenge> insert_, List<_stCharRankBattleRevenge> erase_)
		{
			if (null != erase_)
			{
				foreach (_stCharRankBattleRevenge erase in erase_)
				{
					MemRevengeUserList.RemoveAll(p => p.revengepk_ == erase.revengepk_);
				}
			}

			if (null != insert_)
			{
				foreach (_stCharRankBattleRevenge insert in insert_)
				{
					MemRevengeUserList.RemoveAll(p => p.revengepk_ == insert.revengepk_);
					MemRevengeUserList.Add(insert);
				}
			}
		}
	}
}
