using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using CLCryptography;

namespace ObleBex
{
	/// <summary>
	/// The quest table (QuestData.bytes) and the quests the character holds. The server's quest
	/// replies insert, change and delete held quests and count their progress; a quest whose count
	/// reaches its condition turns Success and waits for its reward at the quest's SuccessNpc.
	/// Every change raises QUEST_UPDATE with the quest code as the second parameter.
	/// </summary>
	public class CQuestDataManager
	{
		private static CQuestDataManager Instance;

		private EncyptUtil MemEncypt = new EncyptUtil();

		public Dictionary<int, QuestBaseData> MemBaseData = new Dictionary<int, QuestBaseData>();
		public Dictionary<int, QuestConditionData> MemConditionData = new Dictionary<int, QuestConditionData>();
		public List<QuestRewardData> MemRewardData = new List<QuestRewardData>();
		public Dictionary<int, QuestState> MemMyQuest = new Dictionary<int, QuestState>();

		public static CQuestDataManager GetInstance
		{
			get
			{
				if (null == Instance)
				{
					Instance = new CQuestDataManager();
				}
				return Instance;
			}
		}

		/// <summary>
		/// Layout as OtherData.bytes (UTF-16 strings, Int32 counts): the base rows (code, type, give
		/// NPC, success NPC, preceding quest, dungeon, auto-move point), the condition rows (code,
		/// type, target, count, auto-move point), then the reward rows (code, type, id, number).
		/// Names and texts come from the game text's quest rows.
		/// </summary>
		public void LoadByte()
		{
			MemBaseData.Clear();
			MemConditionData.Clear();
			MemRewardData.Clear();

			string path = Application.persistentDataPath + "/Assets/Data/QuestData.bytes";
			if (false == File.Exists(path))
			{
				Debug.Log("CQuestDataManager.LoadByte: no " + path);
				return;
			}

			using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
			using (BinaryReader br = new BinaryReader(fs, Encoding.Unicode))
			{
				int count = br.ReadInt32();
				for (int i = 0; i < count; ++i)
				{
					QuestBaseData data = new QuestBaseData();
					data.code = ReadInt(br);
					data.Type = ReadInt(br);
					data.GiveNpc = ReadInt(br);
					data.SuccessNpc = ReadInt(br);
					data.CompleteQuest = ReadInt(br);
					data.DungeonID = (uint)ReadInt(br);
					data.AutoMoveID = ReadInt(br);
					stQuestTextData text = COtherGameTextXml.GetInstance.GetQuestTextData(data.code);
					data.Name = text.MemName;
					data.NextExplain = text.MemNextQuestAcceptText;
					data.SucExplain = text.MemCompleteText;
					data.Explain = text.MemIngText;
					data.Condition1 = text.MemChaseText;
					data.Condition2 = text.MemTapIngText;
					MemBaseData[data.code] = data;
				}

				count = br.ReadInt32();
				for (int i = 0; i < count; ++i)
				{
					QuestConditionData data = new QuestConditionData();
					data.code = ReadInt(br);
					data.Type = ReadInt(br);
					data.Target = ReadInt(br);
					data.Count = ReadInt(br);
					data.AutoMoveID = ReadInt(br);
					MemConditionData[data.code] = data;
				}

				count = br.ReadInt32();
				for (int i = 0; i < count; ++i)
				{
					QuestRewardData data = new QuestRewardData();
					data.code = ReadInt(br);
					data.RewardType = ReadInt(br);
					data.RewardID = ReadInt(br);
					data.RewardNunber = ReadInt(br);
					MemRewardData.Add(data);
				}
			}
		}

		private int ReadInt(BinaryReader br_)
		{
			return Convert.ToInt32(MemEncypt.DescryptString(br_.ReadString()));
		}

		/// <summary>
		/// Forgets the character's quests (logout); the table stays.
		/// </summary>
		public void Release()
		{
			MemMyQuest.Clear();
		}

		/// <summary>
		/// Entering a zone settles the fresh states shown on the way.
		/// </summary>
		public void ZoneMoveInit()
		{
			foreach (QuestState quest in MemMyQuest.Values)
			{
				if (QuestState.QStateType.BeforeQuesting == quest.state)
				{
					quest.state = QuestState.QStateType.Questing;
				}
				else if (QuestState.QStateType.BeforeSuccess == quest.state)
				{
					quest.state = QuestState.QStateType.Success;
				}
			}
		}

		// status_ is an eQuestStatus code; 0 is a quest held without progress.
		private QuestState.QStateType ToState(byte status_, bool new_)
		{
			switch ((eQuestStatus)status_)
			{
				case eQuestStatus.QUESTON:
					return new_ ? QuestState.QStateType.BeforeQuesting : QuestState.QStateType.Questing;
				case eQuestStatus.COMPLETED:
				case eQuestStatus.READY:
					return QuestState.QStateType.Success;
				case eQuestStatus.REPORT:
					return QuestState.QStateType.Complete;
			}
			return QuestState.QStateType.None;
		}

		/// <summary>
		/// Adds a quest (or sets it again when held). new_ marks a quest just given.
		/// </summary>
		public void InsertQuest(int code_, byte status_, byte turn_, bool new_ = false)
		{
			QuestState quest;
			if (MemMyQuest.TryGetValue(code_, out quest))
			{
				quest.state = ToState(status_, new_);
			}
			else
			{
				MemMyQuest.Add(code_, new QuestState(code_, ToState(status_, new_)));
			}

			CEvtMsgManager.EvtMessageRecive(CEvtMsgManager.eEVENT_MEAAGE_ID.QUEST_UPDATE, null, code_);
		}

		/// <summary>
		/// A status change from the server. A status the client does not follow (0) keeps the state.
		/// </summary>
		public void ChangeQuest(int code_, byte status_, byte turn_)
		{
			QuestState quest;
			if (false == MemMyQuest.TryGetValue(code_, out quest))
			{
				InsertQuest(code_, status_, turn_);
				return;
			}

			if (0 != status_)
			{
				quest.state = ToState(status_, false);
			}

			CEvtMsgManager.EvtMessageRecive(CEvtMsgManager.eEVENT_MEAAGE_ID.QUEST_UPDATE, null, code_);
		}

		public void DeleteQuest(int code_)
		{
			if (MemMyQuest.Remove(code_))
			{
				CEvtMsgManager.EvtMessageRecive(CEvtMsgManager.eEVENT_MEAAGE_ID.QUEST_UPDATE, null, code_);
			}
		}

		/// <summary>
		/// Sets the progress count of a held quest. Reaching the condition's count makes it Success.
		/// update_ marks a progress step (not the list load): it is shown as a notice.
		/// </summary>
		public void UpdateQuestNumber(int code_, byte order_, byte value_, bool update_ = false)
		{
			QuestState quest;
			if (false == MemMyQuest.TryGetValue(code_, out quest))
			{
				return;
			}

			quest.number = value_;

			if (IsProgressing(quest.state))
			{
				QuestConditionData condition;
				if (MemConditionData.TryGetValue(code_, out condition) && 0 < condition.Count && condition.Count <= value_)
				{
					quest.state = QuestState.QStateType.Success;
				}
				else if (QuestState.QStateType.None == quest.state || QuestState.QStateType.Init == quest.state)
				{
					quest.state = QuestState.QStateType.Questing;
				}
			}

			if (update_ && MemBaseData.ContainsKey(code_))
			{
				string text = MemBaseData[code_].Name + " " + GetConditionText(code_);
				if (QuestState.QStateType.Success == quest.state)
				{
					text = MemBaseData[code_].Name + " " + MemBaseData[code_].SucExplain;
				}
				CChatManager.GetInstance.AddNotice(text);
			}

			CEvtMsgManager.EvtMessageRecive(CEvtMsgManager.eEVENT_MEAAGE_ID.QUEST_UPDATE, null, code_);
		}

		private bool IsProgressing(QuestState.QStateType state_)
		{
			switch (state_)
			{
				case QuestState.QStateType.None:
				case QuestState.QStateType.Init:
				case QuestState.QStateType.BeforeQuesting:
				case QuestState.QStateType.Questing:
				case QuestState.QStateType.NotCompleted:
					return true;
			}
			return false;
		}

		/// <summary>
		/// The quest's goal text with its count, e.g. "Defeat the wolves (3/5)". A quest not held
		/// counts 0, a reached goal shows its full count.
		/// </summary>
		public string GetConditionText(int code_)
		{
			QuestBaseData data;
			if (false == MemBaseData.TryGetValue(code_, out data))
			{
				return string.Empty;
			}

			QuestConditionData condition;
			if (false == MemConditionData.TryGetValue(code_, out condition) || 0 >= condition.Count)
			{
				return data.Condition2;
			}

			int number = 0;
			QuestState quest;
			if (MemMyQuest.TryGetValue(code_, out quest))
			{
				number = IsProgressing(quest.state) ? Mathf.Min(quest.number, condition.Count) : condition.Count;
			}

			return data.Condition2 + " (" + number + "/" + condition.Count + ")";
		}

		/// <summary>
		/// A held quest whose reward waits at this NPC.
		/// </summary>
		public bool IsSuccess(QuestBaseData data_, int npcID_)
		{
			QuestState quest;
			if (null == data_ || data_.SuccessNpc != npcID_ || false == MemMyQuest.TryGetValue(data_.code, out quest))
			{
				return false;
			}
			return QuestState.QStateType.Success == quest.state;
		}

		/// <summary>
		/// A held quest still running that ends at this NPC.
		/// </summary>
		public bool IsQuesting(QuestBaseData data_, int npcID_)
		{
			QuestState quest;
			if (null == data_ || data_.SuccessNpc != npcID_ || false == MemMyQuest.TryGetValue(data_.code, out quest))
			{
				return false;
			}
			return IsProgressing(quest.state);
		}

		/// <summary>
		/// A quest this NPC can give: not held yet, and its preceding quest (if any) rewarded.
		/// </summary>
		public bool IsExclamation(QuestBaseData data_, int npcID_)
		{
			if (null == data_ || data_.GiveNpc != npcID_ || MemMyQuest.ContainsKey(data_.code))
			{
				return false;
			}

			if (0 == data_.CompleteQuest)
			{
				return true;
			}

			QuestState before;
			return MemMyQuest.TryGetValue(data_.CompleteQuest, out before) && QuestState.QStateType.Complete == before.state;
		}

		/// <summary>
		/// A defeated object (monster code) that a running quest counts: its goal is shown. The
		/// count itself comes from the server's progress reply.
		/// </summary>
		public void RenderMsg(int objectCode_)
		{
			foreach (QuestState quest in MemMyQuest.Values)
			{
				if (false == IsProgressing(quest.state))
				{
					continue;
				}

				QuestConditionData condition;
				if (MemConditionData.TryGetValue(quest.code, out condition) && condition.Target == objectCode_ && MemBaseData.ContainsKey(quest.code))
				{
					CChatManager.GetInstance.AddNotice(MemBaseData[quest.code].Name + " " + GetConditionText(quest.code));
				}
			}
		}
	}
}
