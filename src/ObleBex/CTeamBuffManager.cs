using System.Collections.Generic;

namespace ObleBex
{
	/// <summary>
	/// Team buffs (CTeamBuff rows): a buff is on when the team fills every value of its condition
	/// list, each value with a different member. A JOB buff counts job codes, an ATTRIBUTE buff
	/// attribute groups and a MERCENARY buff mercenary codes; [2, 2] needs two members of job 2.
	/// An active buff gives its passive skill to the team. The lists are worked out for the
	/// player's team (CheckData), a viewed friend's team (FriendBuffData), the world boss helpers
	/// (FriendPassiveCheck) and the rank battle opponent (EnemyPassiveCheck).
	/// </summary>
	public class CTeamBuffManager
	{
		/// <summary>
		/// Label slots of the team buff marks: job, attribute and mercenary buffs.
		/// </summary>
		public enum eTeamBuffShowType
		{
			NORMAL,
			ATTRIBUTE,
			ACTIVE,
			COUNT,
		}

		/// <summary>
		/// One team member as the conditions see it.
		/// </summary>
		private class CTeamMember
		{
			public uint MemJob;
			public uint MemAttribute;
			public uint MemCode;

			public CTeamMember(uint job_, eCharAttribute attribute_, uint code_)
			{
				MemJob = job_;
				MemAttribute = (uint)attribute_;
				MemCode = code_;
			}
		}

		private static CTeamBuffManager MemInstance;

		public static CTeamBuffManager GetInstance
		{
			get
			{
				if (null == MemInstance)
				{
					MemInstance = new CTeamBuffManager();
				}
				return MemInstance;
			}
		}

		/// <summary>
		/// Active team buffs and their passive skills, entry for entry.
		/// </summary>
		public List<CTeamBuff> MemMyTeamBuffList;
		public List<CPassiveSkill> MemMyPassiveList;

		/// <summary>
		/// Passives of the rank battle opponent's team.
		/// </summary>
		public List<CPassiveSkill> MemEnemyPassiveList;

		/// <summary>
		/// Passives of each world boss helper's team, keyed by the helper's index in the friend
		/// list.
		/// </summary>
		public Dictionary<int, List<CPassiveSkill>> MemFriendPassiveSkill;

		/// <summary>
		/// Ratios the active team buffs add (0.1 is +10%), from TeamInfoSetting.
		/// </summary>
		public float MemBuffHp;
		public float MemBuffAt;
		public float MemBuffDf;
		public float MemBuffSp;
		public float MemAllUp;

		private CTeamBuffManager()
		{
			MemMyTeamBuffList = new List<CTeamBuff>();
			MemMyPassiveList = new List<CPassiveSkill>();
			MemEnemyPassiveList = new List<CPassiveSkill>();
			MemFriendPassiveSkill = new Dictionary<int, List<CPassiveSkill>>();
		}

		/// <summary>
		/// Works out the team buffs of the player's team: the hero and the registered soldiers.
		/// </summary>
		public void CheckData()
		{
			List<CTeamMember> members = new List<CTeamMember>();

			CMyCharacter mychar = CPlayerManager.GetInstance.MyPlayerData;
			if (null != mychar)
			{
				AddCharacter(members, mychar.MemObjectCode);
			}

			for (int slot = 1; slot <= 3; ++slot)
			{
				CSoldierDataBase soldier = cRegistSoldier.GetInstance.GetData(slot);
				if (null == soldier || null == soldier.mercenaryBase_)
				{
					continue;
				}
				members.Add(new CTeamMember(soldier.mercenaryBase_.MemJobCode, soldier.mercenaryBase_.MemAttribute, soldier.code_));
			}

			FindTeamBuff(members, MemMyTeamBuffList, MemMyPassiveList);
		}

		/// <summary>
		/// Works out the team buffs of the friend being viewed: the friend and the deployed
		/// mercenaries given.
		/// </summary>
		public void FriendBuffData(List<CMyFriendMercenary> mercenary_)
		{
			List<CTeamMember> members = new List<CTeamMember>();

			AddCharacter(members, (int)CMessengerManager.GetInstance.MemViewFriendJob);

			if (null != mercenary_)
			{
				foreach (CMyFriendMercenary mercenary in mercenary_)
				{
					if (null == mercenary || null == mercenary.mercenaryBase_)
					{
						continue;
					}
					AddMercenary(members, mercenary.mercenaryBase_);
				}
			}

			FindTeamBuff(members, MemMyTeamBuffList, MemMyPassiveList);
		}

		/// <summary>
		/// Works out the passives of each world boss helper's team: the friend and the friend's
		/// mercenaries.
		/// </summary>
		public void FriendPassiveCheck(List<CMyFriendData> friendlist_)
		{
			MemFriendPassiveSkill.Clear();

			if (null == friendlist_)
			{
				return;
			}

			for (int i = 0; i < friendlist_.Count; ++i)
			{
				CMyFriendData friend = friendlist_[i];
				if (null == friend)
				{
					continue;
				}

				List<CTeamMember> members = new List<CTeamMember>();
				AddCharacter(members, (int)friend.MemFriendJob);

				if (null != friend.MercenaryList)
				{
					foreach (CFriendMercenary mercenary in friend.MercenaryList)
					{
						if (null == mercenary || null == mercenary.MemMercenary)
						{
							continue;
						}
						AddMercenary(members, mercenary.MemMercenary);
					}
				}

				List<CPassiveSkill> passivelist = new List<CPassiveSkill>();
				FindTeamBuff(members, new List<CTeamBuff>(), passivelist);

				if (0 < passivelist.Count)
				{
					MemFriendPassiveSkill[i] = passivelist;
				}
			}
		}

		/// <summary>
		/// Works out the passives of the rank battle opponent: its character and its mercenaries.
		/// </summary>
		public void EnemyPassiveCheck(_stBattleUserInfo user_)
		{
			List<CTeamMember> members = new List<CTeamMember>();

			AddCharacter(members, user_.job_);

			foreach (_stBattleMercenaryInfo mercenary in user_.battlemer_)
			{
				CMercenaryBase mercenarydata = COtherXMLParser.GetInstance.GetMercenaryData(mercenary.mercode_);
				if (null == mercenarydata)
				{
					continue;
				}
				members.Add(new CTeamMember(mercenarydata.MemJobCode, mercenarydata.MemAttribute, mercenary.mercode_));
			}

			FindTeamBuff(members, new List<CTeamBuff>(), MemEnemyPassiveList);
		}

		/// <summary>
		/// Adds up the ratios of the player's active team buffs for the team ability labels.
		/// Percent passives count (10000 is +100%); flat ones do not scale a team total.
		/// </summary>
		public void TeamInfoSetting()
		{
			MemBuffHp = 0.0f;
			MemBuffAt = 0.0f;
			MemBuffDf = 0.0f;
			MemBuffSp = 0.0f;
			MemAllUp = 0.0f;

			foreach (CPassiveSkill passive in MemMyPassiveList)
			{
				if (null == passive)
				{
					continue;
				}
				if (CPassiveSkill.eSkillCompare.DMG_PERCENT != passive.MemCompare)
				{
					continue;
				}

				float ratio = passive.MemValue * 0.0001f;

				switch ((ePASSIVE_TYPE)passive.MemPassiveType)
				{
					case ePASSIVE_TYPE.HP_UP:
						MemBuffHp += ratio;
						break;
					case ePASSIVE_TYPE.ATTACK_UP:
						MemBuffAt += ratio;
						break;
					case ePASSIVE_TYPE.DEFENCE_UP:
						MemBuffDf += ratio;
						break;
					case ePASSIVE_TYPE.ACTION_UP:
						MemBuffSp += ratio;
						break;
					case ePASSIVE_TYPE.ALL_UP:
						MemAllUp += ratio;
						break;
				}
			}
		}

		private void AddCharacter(List<CTeamMember> members_, int charcode_)
		{
			CCharacterData chardata = COtherXMLParser.GetInstance.GetCharacterData(charcode_);
			if (null == chardata)
			{
				return;
			}
			members_.Add(new CTeamMember((uint)charcode_, chardata.MemAttribute, 0));
		}

		private void AddMercenary(List<CTeamMember> members_, CMercenaryBase mercenary_)
		{
			members_.Add(new CTeamMember(mercenary_.MemJobCode, mercenary_.MemAttribute, (uint)mercenary_.MemId));
		}

		/// <summary>
		/// Fills teambuff_ and passive_ with the team buffs members_ meet.
		/// </summary>
		private void FindTeamBuff(List<CTeamMember> members_, List<CTeamBuff> teambuff_, List<CPassiveSkill> passive_)
		{
			teambuff_.Clear();
			passive_.Clear();

			List<CTeamBuff> list = COtherXMLParser.GetInstance.GetTeamBuffList();
			if (null == list)
			{
				return;
			}

			foreach (CTeamBuff buff in list)
			{
				if (null == buff || false == IsMatch(buff, members_))
				{
					continue;
				}

				CPassiveSkill passive = COtherXMLParser.GetInstance.GetPassiveSkill(buff.MemPassiveCode);
				if (null == passive)
				{
					continue;
				}

				teambuff_.Add(buff);
				passive_.Add(passive);
			}
		}

		private bool IsMatch(CTeamBuff buff_, List<CTeamMember> members_)
		{
			if (CTeamBuff.eTeamBuffType.NONE == buff_.MemType)
			{
				return false;
			}

			if (null == buff_.MemValueList || 0 == buff_.MemValueList.Count)
			{
				return false;
			}

			bool[] used = new bool[members_.Count];
			bool any = false;

			foreach (uint value in buff_.MemValueList)
			{
				// 0 is an empty value of the row's eight.
				if (0 == value)
				{
					continue;
				}
				any = true;
				bool found = false;
				for (int i = 0; i < members_.Count; ++i)
				{
					if (used[i])
					{
						continue;
					}
					if (GetValue(buff_.MemType, members_[i]) != value)
					{
						continue;
					}
					used[i] = true;
					found = true;
					break;
				}

				if (false == found)
				{
					return false;
				}
			}

			return any;
		}

		private uint GetValue(CTeamBuff.eTeamBuffType type_, CTeamMember member_)
		{
			switch (type_)
			{
				case CTeamBuff.eTeamBuffType.JOB:
					return member_.MemJob;
				case CTeamBuff.eTeamBuffType.ATTRIBUTE:
					return member_.MemAttribute;
				case CTeamBuff.eTeamBuffType.MERCENARY:
					return member_.MemCode;
			}
			return 0;
		}
	}
}
