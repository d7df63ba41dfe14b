using System.Collections.Generic;

namespace ObleBex
{
	/// <summary>
	/// The character's achievements, from the server's list and the achievement table: the daily
	/// ones, the main ones still running and the main ones rewarded, plus the daily-complete
	/// achievement (MemDayType 2) whose reward comes once every daily is done. The server's status
	/// is eACHIEVEMENT_STATUS_TYPE's code: 2 can be claimed, 3 is rewarded.
	///
	/// Achievements completed by an update are shown one after the other in the
	/// "AchievementNoticeWin" banner: MemMountCount counts those shown.
	/// </summary>
	public class CAchievementManager
	{
		private const byte DAY_TYPE_MAIN = 0;
		private const byte DAY_TYPE_DAILY = 1;
		private const byte DAY_TYPE_DAILY_COMPLETE = 2;

		private static CAchievementManager Instance;

		public List<CAchievement> MemOneDayAchievement = new List<CAchievement>();
		public List<CAchievement> MemProgressAchievement = new List<CAchievement>();
		public List<CAchievement> MemCompletionAchievement = new List<CAchievement>();
		public CAchievement OneDayComplateAchievement;

		// Banner of achievements completed by the last update.
		public List<_stAchievement> MemAchievementEftList = new List<_stAchievement>();
		public CAchievementText MemAchievementText = new CAchievementText();
		public int MemMountCount;
		private bool MemUpDateStart;
		private bool MemUpDateState;

		public static CAchievementManager GetInstance
		{
			get
			{
				if (null == Instance)
				{
					Instance = new CAchievementManager();
				}
				return Instance;
			}
		}

		public void Release()
		{
			MemOneDayAchievement.Clear();
			MemProgressAchievement.Clear();
			MemCompletionAchievement.Clear();
			OneDayComplateAchievement = null;
			MemAchievementEftList.Clear();
			MemMountCount = 0;
			MemUpDateStart = false;
			MemUpDateState = false;
		}

		/// <summary>
		/// Builds the lists from the server's achievements; codes the table lacks are left out.
		/// </summary>
		public void SetMyAchievementList(List<_stAchievement> list_)
		{
			if (null == list_)
			{
				return;
			}

			foreach (_stAchievement data in list_)
			{
				UpdateMyAchievementList(data);
			}
		}

		/// <summary>
		/// Merges one achievement from the server: its status, and for a main achievement the list
		/// it belongs in.
		/// </summary>
		public void UpdateMyAchievementList(_stAchievement data_)
		{
			CAchievement achievement = FindOrCopy(data_);
			if (null == achievement)
			{
				return;
			}

			achievement.MemPk = data_.achievementpk;
			achievement.MemStatus = ToStatus(data_.status);
			achievement.MemValue = data_.currentvalue;
			Place(achievement);

			ShowNextEft();
		}

		/// <summary>
		/// The reward of this achievement was given: it is rewarded, and a main achievement moves to
		/// the rewarded list while its next one (if any) starts.
		/// </summary>
		public void SelectAchievementList(_stAchievement data_)
		{
			CAchievement achievement = FindOrCopy(data_);
			if (null == achievement)
			{
				return;
			}

			achievement.MemStatus = eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_REWARD;
			Place(achievement);

			if (DAY_TYPE_MAIN == achievement.MemDayType && 0 != achievement.MemNextCode
				&& null == MemProgressAchievement.Find(p => p.MemCode == achievement.MemNextCode))
			{
				CAchievement next = COtherXMLParser.GetInstance.GetAchievement(achievement.MemNextCode);
				if (null != next)
				{
					next = Copy(next);
					next.MemStatus = eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_PROGRESS;
					MemProgressAchievement.Add(next);
				}
			}
		}

		private eACHIEVEMENT_STATUS_TYPE ToStatus(byte status_)
		{
			switch (status_)
			{
				case (byte)eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_SUCCESS:
					return eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_SUCCESS;
				case (byte)eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_REWARD:
					return eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_REWARD;
			}
			// New (0) and seen (1) are both running.
			return eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_PROGRESS;
		}

		// The server's achievement from the lists, else a copy of its table row with its pk; null
		// when the table lacks its code.
		private CAchievement FindOrCopy(_stAchievement data_)
		{
			CAchievement achievement = Find(data_.achievementpk, data_.achievementcode);
			if (null != achievement)
			{
				return achievement;
			}

			CAchievement table = COtherXMLParser.GetInstance.GetAchievement(data_.achievementcode);
			if (null == table)
			{
				return null;
			}
			achievement = Copy(table);
			achievement.MemPk = data_.achievementpk;
			return achievement;
		}

		private CAchievement Find(ulong pk_, uint code_)
		{
			if (null != OneDayComplateAchievement && Match(OneDayComplateAchievement, pk_, code_))
			{
				return OneDayComplateAchievement;
			}

			CAchievement found = MemOneDayAchievement.Find(p => Match(p, pk_, code_));
			if (null == found)
			{
				found = MemProgressAchievement.Find(p => Match(p, pk_, code_));
			}
			if (null == found)
			{
				found = MemCompletionAchievement.Find(p => Match(p, pk_, code_));
			}
			return found;
		}

		private bool Match(CAchievement achievement_, ulong pk_, uint code_)
		{
			if (0 != pk_ && 0 != achievement_.MemPk)
			{
				return achievement_.MemPk == pk_;
			}
			return achievement_.MemCode == code_;
		}

		// Puts the achievement in the list its kind and status call for, out of any other.
		private void Place(CAchievement achievement_)
		{
			switch (achievement_.MemDayType)
			{
				case DAY_TYPE_DAILY_COMPLETE:
					OneDayComplateAchievement = achievement_;
					return;
				case DAY_TYPE_DAILY:
					if (false == MemOneDayAchievement.Contains(achievement_))
					{
						MemOneDayAchievement.Add(achievement_);
					}
					return;
			}

			if (eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_REWARD == achievement_.MemStatus)
			{
				MemProgressAchievement.Remove(achievement_);
				if (false == MemCompletionAchievement.Contains(achievement_))
				{
					MemCompletionAchievement.Add(achievement_);
				}
			}
			else
			{
				MemCompletionAchievement.Remove(achievement_);
				if (false == MemProgressAchievement.Contains(achievement_))
				{
					MemProgressAchievement.Add(achievement_);
				}
			}
		}

		private CAchievement Copy(CAchievement table_)
		{
			CAchievement achievement = new CAchievement();
			achievement.MemName = table_.MemName;
			achievement.MemCode = table_.MemCode;
			achievement.MemNextCode = table_.MemNextCode;
			achievement.MemType = table_.MemType;
			achievement.MemSuccessValue = table_.MemSuccessValue;
			achievement.MemIndemnificationType = table_.MemIndemnificationType;
			achievement.MemIndemnification = table_.MemIndemnification;
			achievement.MemDayType = table_.MemDayType;
			achievement.MemCreateAdd = table_.MemCreateAdd;
			achievement.MemIcon = table_.MemIcon;
			achievement.MemPk = table_.MemPk;
			achievement.MemStatus = table_.MemStatus;
			achievement.MemValue = table_.MemValue;
			return achievement;
		}

		private int Count(List<CAchievement> list_, eACHIEVEMENT_STATUS_TYPE status_)
		{
			int count = 0;
			foreach (CAchievement achievement in list_)
			{
				if (status_ == achievement.MemStatus)
				{
					++count;
				}
			}
			return count;
		}

		/// <summary>
		/// Dailies that can be claimed.
		/// </summary>
		public int OneDaySuccessCount()
		{
			return Count(MemOneDayAchievement, eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_SUCCESS);
		}

		/// <summary>
		/// Running main achievements that can be claimed.
		/// </summary>
		public int ProgressSuccessCount()
		{
			return Count(MemProgressAchievement, eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_SUCCESS);
		}

		/// <summary>
		/// Dailies already rewarded.
		/// </summary>
		public int OneDayRewardCount()
		{
			return Count(MemOneDayAchievement, eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_REWARD);
		}

		/// <summary>
		/// True while any achievement waits to be claimed (the menu's New mark).
		/// </summary>
		public bool AchievementIconAlim()
		{
			if (null != OneDayComplateAchievement && eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_SUCCESS == OneDayComplateAchievement.MemStatus)
			{
				return true;
			}
			return 0 < OneDaySuccessCount() || 0 < ProgressSuccessCount();
		}

		public void SetEftCount(int count_)
		{
			MemMountCount = count_;
		}

		public void SetUpDateStart(bool start_)
		{
			MemUpDateStart = start_;
		}

		public bool GetUpDateStart()
		{
			return MemUpDateStart;
		}

		/// <summary>
		/// true asks for the next banner: it shows as soon as a completed achievement waits.
		/// </summary>
		public void SetUpDateState(bool state_)
		{
			MemUpDateState = state_;
			ShowNextEft();
		}

		// Shows the banner of the next completed achievement; once all were shown the run ends.
		private void ShowNextEft()
		{
			if (false == MemUpDateState || false == MemUpDateStart)
			{
				return;
			}

			if (MemMountCount < MemAchievementEftList.Count)
			{
				if (false == CNGUIMngr.GetInstance.MemGUIList.ContainsKey("AchievementNoticeWin"))
				{
					return;
				}

				CAchievement table = COtherXMLParser.GetInstance.GetAchievement(MemAchievementEftList[MemMountCount].achievementcode);
				MemAchievementText.SetText(null == table ? string.Empty : table.MemName);
				MemUpDateState = false;
				CNGUIMngr.GetInstance.OpenGUI("AchievementNoticeWin");
			}
			else if (0 < MemMountCount)
			{
				MemUpDateState = false;
				MemUpDateStart = false;
			}
		}
	}
}
