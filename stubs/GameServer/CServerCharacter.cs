// Stand-in for the game server: one character of an account and everything the server keeps for it.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public class CServerCharacter
	{
		public uint MemCharPk;
		public CServerAccount MemAccount;
		public byte MemSlot;
		public string MemNickName = string.Empty;
		// The job it plays now (1 warrior, 2 mage, 3 archer, 4 thief) and the jobs it owns, each
		// with its four skill slots.
		public byte MemCharCode = 1;
		public List<_stCharCode> MemJobs = new List<_stCharCode>();

		public byte MemLevel = 1;
		public int MemExp;
		public int MemMoney;
		public int MemCash;
		public int MemHonor;
		public ushort MemSatiation = 30;
		public ushort MemBattlePower = 5;
		public byte MemTutorial = (byte)TUTORIAL_STATUS.TUTORIAL_COMPLETE;
		public byte MemMovie;
		public byte MemReview;
		public byte MemAction;
		public uint MemTitleCode;
		public uint MemTitleHonor;
		public byte MemRandBuff;
		public byte MemRandBuff2;
		public byte MemNpcRentCheck = 1;
		// The tower's floor to climb next (the client's MemBestFloorTowerOfGhosts, 1 at the start).
		public ushort MemBestFloor = 1;
		public byte MemInventorySize = 30;
		public byte MemCardInventorySize = 30;
		public DateTime MemCreated = DateTime.Now;
		// The bonus card: when it runs out (0: none), the days collected and the last day one was.
		public DateTime MemBonusCardExpire;
		public byte MemBonusCardCount;
		public DateTime MemBonusCardDay;

		// Where it stands: the zone and the place in it.
		public uint MemZoneCode;
		public Vector3D MemPosition;
		public Vector3D MemForward = new Vector3D { x_ = 0, y_ = 0, z_ = 1 };

		public List<CServerItem> MemItems = new List<CServerItem>();
		public List<CServerCard> MemCards = new List<CServerCard>();
		public List<CServerMail> MemMails = new List<CServerMail>();
		public List<CServerQuest> MemQuests = new List<CServerQuest>();
		public List<CServerAchievement> MemAchievements = new List<CServerAchievement>();
		public List<CServerTitle> MemTitles = new List<CServerTitle>();
		public List<_stSpesialReward> MemSpecialRewards = new List<_stSpesialReward>();
		public List<_stEventReward> MemEventRewards = new List<_stEventReward>();
		public List<ushort> MemItemCollection = new List<ushort>();
		public List<ushort> MemCardCollection = new List<ushort>();
		// Zones cleared, each with the count of its clears (at most 255).
		public Dictionary<uint, byte> MemClearedZones = new Dictionary<uint, byte>();

		// Friends and the friend requests waiting for this character, by charpk.
		public List<uint> MemFriends = new List<uint>();
		public List<uint> MemFriendRequests = new List<uint>();
		public Dictionary<uint, long> MemHonorGiftTime = new Dictionary<uint, long>();
		public Dictionary<uint, long> MemRentTime = new Dictionary<uint, long>();
		// Friends and requests (by charpk) not seen yet in the friend box.
		public List<uint> MemNewFriends = new List<uint>();
		public List<uint> MemNewFriendRequests = new List<uint>();

		// Rank battle.
		public int MemRankScore;
		public int MemRankWin;
		public int MemRankLose;
		public int MemRankWinning;
		public int MemRankLosing;
		public bool MemRankRewarded;
		public List<_stCharRankBattleRevenge> MemRevenges = new List<_stCharRankBattleRevenge>();

		// Recommenders: how many named this character, and which of the four count rewards it took.
		public int MemRecommendCount;
		public byte[] MemRecommendChecks = new byte[4];

		public uint MemAttendanceCount;
		public DateTime MemLastAttendance = DateTime.MinValue;
		public int MemRequestCompleteCount;

		// Supply requests: its request level, today's counts (requests being carried out, normal and
		// hidden ones it may still carry out), its hidden request with the friends who joined it, the
		// friends' requests it sees and the rewards friends left it.
		public byte MemRequestLevel = 1;
		public byte MemRequestNowCount;
		public byte MemNormalRequestCount = 50;
		public byte MemHiddenRequestCount = 5;
		public ushort MemHiddenRequestCode;
		public long MemHiddenRequestEndTime;
		public List<CServerCharacter> MemHiddenRequestHelpers = new List<CServerCharacter>();
		public List<CServerRequest> MemRequests = new List<CServerRequest>();
		public List<CServerRequest> MemRequestRewards = new List<CServerRequest>();

		public bool HasJob(byte code_)
		{
			return MemJobs.Exists(p => p.code == code_);
		}

		public void AddJob(byte code_)
		{
			if (HasJob(code_))
				return;

			_stCharCode job = new _stCharCode();
			job.code = code_;
			job.skillslot1 = 1;
			job.skillslot2 = 2;
			job.skillslot3 = 1;
			job.skillslot4 = 2;
			MemJobs.Add(job);
		}

		public CServerItem FindItem(uint itemindex_)
		{
			return MemItems.Find(p => p.MemItemIndex == itemindex_);
		}

		public CServerItem FindItemByCode(ushort itemcode_)
		{
			return MemItems.Find(p => p.MemItemCode == itemcode_ && false == p.IsEquipped);
		}

		public CServerCard FindCard(uint pk_)
		{
			return MemCards.Find(p => p.MemPk == pk_);
		}

		public CServerMail FindMail(long mailpk_)
		{
			return MemMails.Find(p => p.MemMailPk == mailpk_);
		}

		public CServerQuest FindQuest(ushort questcode_)
		{
			return MemQuests.Find(p => p.MemQuestCode == questcode_);
		}

		public int InventoryCount
		{
			get { return MemItems.FindAll(p => false == p.IsEquipped).Count; }
		}

		public bool IsInventoryFull
		{
			get { return MemInventorySize <= InventoryCount; }
		}

		// A new item in the inventory, its index taken from the server's counter.
		public CServerItem AddItem(ushort itemcode_, byte count_ = 1)
		{
			CServerItem item = new CServerItem();
			item.MemItemIndex = CGameServer.NextItemIndex();
			item.MemItemCode = itemcode_;
			item.MemCount = count_;
			MemItems.Add(item);
			return item;
		}

		// friend_'s request of type_ (1 normal, 2 hidden), open, in the list this character sees.
		public CServerRequest AddRequest(CServerCharacter friend_, byte type_)
		{
			CServerRequest request = new CServerRequest();
			request.MemPk = CGameServer.NextRequestPk();
			request.MemFriendPk = friend_.MemCharPk;
			request.MemType = type_;
			request.MemValue = 1 == type_ ? friend_.MemRequestLevel : friend_.MemHiddenRequestCode;
			MemRequests.Add(request);
			return request;
		}

		public CServerCard AddCard(ushort code_, byte level_ = 1, byte enchant_ = 0)
		{
			CServerCard card = new CServerCard();
			card.MemPk = CGameServer.NextCardPk();
			card.MemCode = code_;
			card.MemLevel = level_;
			card.MemEnchant = enchant_;
			MemCards.Add(card);
			return card;
		}

		public CServerMail AddMail(eMAILBOX_INCLUDE_TYPE type_, uint value_, uint count_, string comment_)
		{
			CServerMail mail = new CServerMail();
			mail.MemMailPk = CGameServer.NextMailPk();
			mail.MemIncludeType = type_;
			mail.MemValue = value_;
			mail.MemCount = count_;
			mail.MemComment = null == comment_ ? string.Empty : comment_;
			mail.MemEndTime = DateTime.Now.AddDays(30).Ticks;
			MemMails.Add(mail);
			return mail;
		}

		public CServerQuest AddQuest(ushort questcode_, byte status_ = (byte)ObleBex.QUESTSTATUS.IN_PROGRESS)
		{
			CServerQuest quest = FindQuest(questcode_);
			if (null == quest)
			{
				quest = new CServerQuest();
				quest.MemQuestCode = questcode_;
				MemQuests.Add(quest);
			}
			quest.MemStatus = status_;
			return quest;
		}

		public CServerAchievement AddAchievement(ushort code_, byte status_, byte rewardtype_, uint rewardvalue_)
		{
			CServerAchievement achievement = new CServerAchievement();
			achievement.MemPk = CGameServer.NextAchievementPk();
			achievement.MemCode = code_;
			achievement.MemStatus = status_;
			achievement.MemRewardType = rewardtype_;
			achievement.MemRewardValue = rewardvalue_;
			MemAchievements.Add(achievement);
			return achievement;
		}

		// A running copy of one of World.txt's achievements.
		public CServerAchievement AddAchievement(CServerAchievement row_)
		{
			CServerAchievement achievement = AddAchievement(row_.MemCode, (byte)eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_PROGRESS, row_.MemRewardType, row_.MemRewardValue);
			achievement.MemClearGoal = row_.MemClearGoal;
			return achievement;
		}

		public CServerTitle AddTitle(uint code_, byte state_, uint honor_)
		{
			CServerTitle title = new CServerTitle();
			title.MemPk = CGameServer.NextAchievementPk();
			title.MemCode = code_;
			title.MemState = state_;
			title.MemHonor = honor_;
			MemTitles.Add(title);
			return title;
		}

		public _stCharData ToData()
		{
			_stCharData data = new _stCharData();
			data.charpk = MemCharPk;
			data.slot_ = MemSlot;
			data.nickname_ = MemNickName;
			data.charcode_ = MemCharCode;
			data.level_ = MemLevel;
			data.exp_ = MemExp;
			data.inventory_ = MemInventorySize;
			data.cardinventory_ = MemCardInventorySize;
			data.action_ = MemAction;
			data.currentpos_ = MemPosition;
			data.tutorial_ = MemTutorial;
			data.movie_ = MemMovie;
			data.review = MemReview;
			data.titlecode = MemTitleCode;
			data.freemoney_ = MemMoney;
			data.freecash_ = MemCash;
			data.honorpoint = MemHonor;
			data.satiation = MemSatiation;
			data.satiationupdatetime = DateTime.Now.Ticks;
			data.battlepower = MemBattlePower;
			data.battlepowerupdatetime = DateTime.Now.Ticks;
			data.npcmerrentcheck = MemNpcRentCheck;
			data.randbufftype = MemRandBuff;
			data.randbufftype2 = MemRandBuff2;
			data.bestfloor_ = MemBestFloor;
			data.aliveminute = (int)(DateTime.Now - MemCreated).TotalMinutes;
			data.titlehonor = MemTitleHonor;
			return data;
		}

		// As the others in the zone see it: the look and what it wears.
		public _stZoneCharData ToZoneData()
		{
			_stZoneCharData data = new _stZoneCharData();
			data.charpk = MemCharPk;
			data.nickname_ = MemNickName;
			data.titlecode = MemTitleCode;
			data.charcode_ = MemCharCode;
			data.action_ = MemAction;
			data.level_ = MemLevel;
			data.currentpos_ = MemPosition;
			data.forward_ = MemForward;
			data.equipitemdata_ = new List<_stObjectItemData>();
			foreach (CServerItem item in MemItems)
			{
				if (item.IsEquipped && 0 == item.MemOwnerPk)
					data.equipitemdata_.Add(new _stObjectItemData { itemcode_ = item.MemItemCode });
			}
			return data;
		}

		public _stEnterObjectData ToEnterData()
		{
			_stEnterObjectData data = new _stEnterObjectData();
			data.id_ = MemCharPk;
			data.currentpos_ = MemPosition;
			data.forward_ = MemForward;
			data.zonecode_ = MemZoneCode;
			return data;
		}

		public _stCharRankBattle ToRankData()
		{
			_stCharRankBattle data = new _stCharRankBattle();
			data.score_ = MemRankScore;
			data.wincount_ = MemRankWin;
			data.losecount_ = MemRankLose;
			data.winningcount_ = MemRankWinning;
			data.loseingcount_ = MemRankLosing;
			return data;
		}
	}
}
