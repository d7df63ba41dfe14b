// Stand-in for the game server: quests, achievements, titles and the event and special rewards.
using System;
using System.Collections.Generic;
using ObleBex;
using ServerModule;
using ServerNet.Protocol.Tcp;

namespace GameServer
{
	public partial class CServerDispatcher
	{
		#region quests
		private void SendQuestList(CServerSession s_)
		{
			X2G_QT_CHAR_QUEST_LIST_ACK ack = New<X2G_QT_CHAR_QUEST_LIST_ACK>();
			foreach (CServerQuest quest in s_.MemCharacter.MemQuests)
			{
				ack.questdata.Add(quest.ToData());
				foreach (KeyValuePair<byte, byte> progress in quest.MemProgress)
					ack.progressdata.Add(new _stQuestProgressUpdate { questcode_ = quest.MemQuestCode, order_ = progress.Key, currentvalue_ = progress.Value, status_ = quest.MemStatus });
			}
			s_.Send(PACKET.X2G_QT_CHAR_QUEST_LIST_ACK, ack);
		}

		private void SendQuestUpdate(CServerSession s_, CServerQuest quest_)
		{
			X2G_QT_CHAR_QUEST_UPDATE_ACK ack = New<X2G_QT_CHAR_QUEST_UPDATE_ACK>();
			ack.questdata.Add(quest_.ToData());
			s_.Send(PACKET.X2G_QT_CHAR_QUEST_UPDATE_ACK, ack);
		}

		private void OnQuestAccept(CServerSession s_, CNewMassage m_)
		{
			X2G_QT_CHAR_QUEST_INSERT_REQ req = Body<X2G_QT_CHAR_QUEST_INSERT_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_QT_CHAR_QUEST_INSERT_REQ))
				return;

			CServerQuest quest = s_.MemCharacter.FindQuest(req.questcode);
			if (null != quest)
			{
				Fail(s_, PACKET.X2G_QT_CHAR_QUEST_INSERT_REQ, RESULT_T.ERR_QUEST_INSERT_HAVE_IT_COMPLETED, "quest " + req.questcode + " was taken already");
				return;
			}
			s_.MemCharacter.AddQuest(req.questcode);

			X2G_QT_CHAR_QUEST_INSERT_ACK ack = New<X2G_QT_CHAR_QUEST_INSERT_ACK>();
			ack.result = RESULT_T.SUCCESS;
			ack.questcode = req.questcode;
			s_.Send(PACKET.X2G_QT_CHAR_QUEST_INSERT_ACK, ack);
		}

		// A quest ready for its report gives its exp, money and items and is reported; the answer
		// carries the totals after it, as the client sets them. Its next quest, if any, is given.
		private void OnQuestReward(CServerSession s_, CNewMassage m_)
		{
			X2G_QT_CHAR_QUEST_REWARD_REQ req = Body<X2G_QT_CHAR_QUEST_REWARD_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_QT_CHAR_QUEST_REWARD_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			CServerQuest quest = c.FindQuest(req.questcode);
			RESULT_T result = RESULT_T.SUCCESS;
			if (null == quest || (byte)QUESTSTATUS.READY_FOR_REPORT != quest.MemStatus)
				result = RESULT_T.ERR_QUEST_BAD_STATUS_FOR_REWARD;
			else if (c.MemInventorySize < c.InventoryCount + quest.MemRewardItems.Count)
				result = RESULT_T.ERR_FULL_INVENTORY;
			if (RESULT_T.SUCCESS != result)
			{
				Fail(s_, PACKET.X2G_QT_CHAR_QUEST_REWARD_REQ, result, "quest " + req.questcode + " can't be reported");
				return;
			}

			c.MemExp += quest.MemRewardExp;
			c.MemMoney += quest.MemRewardMoney;
			quest.MemStatus = (byte)QUESTSTATUS.REPORTED;

			_stQuestRewardItem reward = new _stQuestRewardItem();
			reward.exp_ = c.MemExp;
			reward.money_ = c.MemMoney;
			reward.itemdata_ = new List<_stItemData>();
			List<CServerItem> items = new List<CServerItem>();
			foreach (ushort code in quest.MemRewardItems)
			{
				CServerItem item = c.AddItem(code);
				items.Add(item);
				reward.itemdata_.Add(item.ToData());
			}

			X2G_QT_CHAR_QUEST_REWARD_ACK ack = New<X2G_QT_CHAR_QUEST_REWARD_ACK>();
			ack.result = RESULT_T.SUCCESS;
			ack.questcode = quest.MemQuestCode;
			ack.charPk = c.MemCharPk;
			ack.rewarditem.Add(reward);
			s_.Send(PACKET.X2G_QT_CHAR_QUEST_REWARD_ACK, ack);

			SendInsertItems(s_, items);
			SendQuestUpdate(s_, quest);

			if (0 != quest.MemNextQuestCode && null == c.FindQuest(quest.MemNextQuestCode))
			{
				c.AddQuest(quest.MemNextQuestCode);
				X2G_QT_CHAR_QUEST_INSERT_ACK insert = New<X2G_QT_CHAR_QUEST_INSERT_ACK>();
				insert.result = RESULT_T.SUCCESS;
				insert.questcode = quest.MemNextQuestCode;
				s_.Send(PACKET.X2G_QT_CHAR_QUEST_INSERT_ACK, insert);
			}
		}
		#endregion

		#region achievements, titles
		// A reached achievement gives its reward once; value is the new total of what it gave.
		private void OnAchievementReward(CServerSession s_, CNewMassage m_)
		{
			X2G_AC_CHAR_ACHIEVEMENT_REWARD_REQ req = Body<X2G_AC_CHAR_ACHIEVEMENT_REWARD_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_AC_CHAR_ACHIEVEMENT_REWARD_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			CServerAchievement achievement = c.MemAchievements.Find(p => p.MemPk == req.achievementPK);
			if (null == achievement || (byte)eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_SUCCESS != achievement.MemStatus)
			{
				Fail(s_, PACKET.X2G_AC_CHAR_ACHIEVEMENT_REWARD_REQ, RESULT_T.ERR_QUEST_BAD_STATUS_FOR_REWARD, "achievement " + req.achievementPK + " is not reached");
				return;
			}

			achievement.MemStatus = (byte)eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_REWARD;
			uint value = achievement.MemRewardValue;
			switch ((ACHIEVEMENT_REWARD_TYPE)achievement.MemRewardType)
			{
				case ACHIEVEMENT_REWARD_TYPE.MONEY:
					c.MemMoney += (int)value;
					value = (uint)c.MemMoney;
					break;
				case ACHIEVEMENT_REWARD_TYPE.HONOR:
					c.MemHonor += (int)value;
					value = (uint)c.MemHonor;
					break;
				case ACHIEVEMENT_REWARD_TYPE.CASH:
					c.MemCash += (int)value;
					value = (uint)c.MemCash;
					break;
				case ACHIEVEMENT_REWARD_TYPE.TITLE:
					if (false == c.MemTitles.Exists(p => p.MemCode == value))
						c.AddTitle(value, 1, 0);
					break;
			}

			X2G_AC_CHAR_ACHIEVEMENT_REWARD_ACK ack = New<X2G_AC_CHAR_ACHIEVEMENT_REWARD_ACK>();
			ack.result = RESULT_T.SUCCESS;
			ack.vecAchievement.Add(achievement.ToData());
			ack.type = achievement.MemRewardType;
			ack.value = value;
			s_.Send(PACKET.X2G_AC_CHAR_ACHIEVEMENT_REWARD_ACK, ack);

			// What the reward starts, by World.txt's rows: a main one's next, and the daily-complete
			// once every daily is rewarded.
			X2G_AC_CHAR_ACHIEVEMENT_UPDATE_ACK update = New<X2G_AC_CHAR_ACHIEVEMENT_UPDATE_ACK>();
			CServerAchievement row = AchievementRow(achievement.MemCode);
			CServerAchievement next = null == row ? null : AchievementRow(row.MemNextCode);
			if (null != next && false == c.MemAchievements.Exists(p => p.MemCode == next.MemCode))
				update.vecAchievement.Add(c.AddAchievement(next).ToData());
			if (null != row && DAY_TYPE_DAILY == row.MemDayType && c.MemAchievements.TrueForAll(p => DAY_TYPE_DAILY != DayType(p.MemCode) || (byte)eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_REWARD == p.MemStatus))
				foreach (CServerAchievement complete in c.MemAchievements.FindAll(p => DAY_TYPE_DAILY_COMPLETE == DayType(p.MemCode) && (byte)eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_PROGRESS == p.MemStatus))
				{
					complete.MemStatus = (byte)eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_SUCCESS;
					update.vecAchievement.Add(complete.ToData());
				}
			if (0 < update.vecAchievement.Count)
				s_.Send(PACKET.X2G_AC_CHAR_ACHIEVEMENT_UPDATE_ACK, update);
		}

		private const byte DAY_TYPE_DAILY = 1;
		private const byte DAY_TYPE_DAILY_COMPLETE = 2;

		// World.txt's row of an achievement, null where it has none.
		private CServerAchievement AchievementRow(ushort code_)
		{
			return MemServer.MemWorldAchievements.Find(p => p.MemCode == code_);
		}

		// A code World.txt lacks reads as a main achievement.
		private byte DayType(ushort code_)
		{
			CServerAchievement row = AchievementRow(code_);
			return null == row ? (byte)0 : row.MemDayType;
		}

		// A reached title (state 1) gives its honor once (state 2).
		private void OnTitleReward(CServerSession s_, CNewMassage m_)
		{
			X2G_TL_TITLE_COMPENSATE_REQ req = Body<X2G_TL_TITLE_COMPENSATE_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_TL_TITLE_COMPENSATE_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			CServerTitle title = c.MemTitles.Find(p => p.MemPk == req.pk);
			if (null == title || 1 != title.MemState)
			{
				Fail(s_, PACKET.X2G_TL_TITLE_COMPENSATE_REQ, RESULT_T.ERR_QUEST_BAD_STATUS_FOR_REWARD, "title " + req.pk + " is not reached");
				return;
			}
			title.MemState = 2;
			c.MemTitleHonor += title.MemHonor;

			X2G_TL_TITLE_COMPENSATE_ACK ack = New<X2G_TL_TITLE_COMPENSATE_ACK>();
			ack.result = RESULT_T.SUCCESS;
			ack.lstTitle.Add(title.ToData());
			ack.titleHonor = c.MemTitleHonor;
			s_.Send(PACKET.X2G_TL_TITLE_COMPENSATE_ACK, ack);
		}

		// A reached title is worn (pk 0: none); the character and the others around see the change.
		private void OnTitleEquip(CServerSession s_, CNewMassage m_)
		{
			X2G_TL_TITLE_EQUIP_REQ req = Body<X2G_TL_TITLE_EQUIP_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_TL_TITLE_EQUIP_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			CServerTitle title = c.MemTitles.Find(p => p.MemPk == req.pk);
			if (0 != req.pk && (null == title || 0 == title.MemState))
			{
				Fail(s_, PACKET.X2G_TL_TITLE_EQUIP_REQ, FAIL_NOT_FOUND, "title " + req.pk + " is not reached");
				return;
			}
			c.MemTitleCode = null == title ? 0 : title.MemCode;

			X2G_TL_TITLE_EQUIP_ACK ack = New<X2G_TL_TITLE_EQUIP_ACK>();
			ack.result = RESULT_T.SUCCESS;
			ack.pk = req.pk;
			s_.Send(PACKET.X2G_TL_TITLE_EQUIP_ACK, ack);

			X2G_TL_TITLE_CHANGE_NTF ntf = New<X2G_TL_TITLE_CHANGE_NTF>();
			ntf.charpk = c.MemCharPk;
			ntf.titleCode = c.MemTitleCode;
			s_.Send(PACKET.X2G_TL_TITLE_CHANGE_NTF, ntf);
			foreach (CServerSession peer in ZonePeers(c.MemZoneCode, s_))
				peer.Send(PACKET.X2G_TL_TITLE_CHANGE_NTF, ntf);
		}
		#endregion

		#region events
		private void OnEventList(CServerSession s_, CNewMassage m_)
		{
			Body<X2G_ET_EVENT_LIST_REQ>(s_, m_);
			X2G_ET_EVENT_LIST_ACK ack = New<X2G_ET_EVENT_LIST_ACK>();
			ack.result = RESULT_T.SUCCESS;
			ack.lstGameEvent.AddRange(MemServer.MemGameEvents);
			s_.Send(PACKET.X2G_ET_EVENT_LIST_ACK, ack);
		}

		// A reward earned (state EVENTREWARD_SUCCESS) is taken once (EVENTREWARD_COMPENSATE).
		private void OnEventReward(CServerSession s_, CNewMassage m_)
		{
			X2G_EVENT_REWARD_COMPENSATE_REQ req = Body<X2G_EVENT_REWARD_COMPENSATE_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_EVENT_REWARD_COMPENSATE_REQ))
				return;

			List<_stEventReward> rewards = s_.MemCharacter.MemEventRewards;
			int index = rewards.FindIndex(p => p.eventpk == req.eventPk && p.code == req.code);
			if (index < 0 || (byte)eEVENTREWARD_STATUS_TYPE.EVENTREWARD_SUCCESS != rewards[index].state)
			{
				Fail(s_, PACKET.X2G_EVENT_REWARD_COMPENSATE_REQ, RESULT_T.ERR_QUEST_BAD_STATUS_FOR_REWARD, "event reward " + req.eventPk + "/" + req.code + " is not earned");
				return;
			}
			_stEventReward reward = rewards[index];
			reward.state = (byte)eEVENTREWARD_STATUS_TYPE.EVENTREWARD_COMPENSATE;
			rewards[index] = reward;

			X2G_EVENT_REWARD_COMPENSATE_ACK ack = New<X2G_EVENT_REWARD_COMPENSATE_ACK>();
			ack.result = RESULT_T.SUCCESS;
			ack.lstEventReward.Add(reward);
			s_.Send(PACKET.X2G_EVENT_REWARD_COMPENSATE_ACK, ack);
		}

		// A special reward reached (state 1) is taken once (state 2).
		private void OnSpecialReward(CServerSession s_, CNewMassage m_)
		{
			X2G_SR_SPESIAL_REWARD_COMPENSATE_REQ req = Body<X2G_SR_SPESIAL_REWARD_COMPENSATE_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_SR_SPESIAL_REWARD_COMPENSATE_REQ))
				return;

			List<_stSpesialReward> rewards = s_.MemCharacter.MemSpecialRewards;
			int index = rewards.FindIndex(p => p.pk == req.pk);
			if (index < 0 || 1 != rewards[index].state)
			{
				Fail(s_, PACKET.X2G_SR_SPESIAL_REWARD_COMPENSATE_REQ, RESULT_T.ERR_QUEST_BAD_STATUS_FOR_REWARD, "special reward " + req.pk + " is not reached");
				return;
			}
			_stSpesialReward reward = rewards[index];
			reward.state = 2;
			rewards[index] = reward;

			X2G_SR_SPESIAL_REWARD_COMPENSATE_ACK ack = New<X2G_SR_SPESIAL_REWARD_COMPENSATE_ACK>();
			ack.result = RESULT_T.SUCCESS;
			ack.lstSpesialReward.Add(reward);
			s_.Send(PACKET.X2G_SR_SPESIAL_REWARD_COMPENSATE_ACK, ack);
		}
		#endregion
	}
}
