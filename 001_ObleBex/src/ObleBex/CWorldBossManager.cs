using System.Collections.Generic;
using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// World boss state: the rooms the server lists (MemBossRoomLists), the room being fought
	/// (MemNowRoom), the boss just found (MemCreateBoss*), the friends taken along, and the
	/// outcome of the last fight. A boss is a monster row: boss type t at level l is monster
	/// 9000 + (t - 1) * 100 + l.
	/// </summary>
	public class CWorldBossManager
	{
		private const int BOSS_MONSTER_BASE = 9000;
		private const int BOSS_TYPE_STEP = 100;

		private static CWorldBossManager MemInstance;

		public static CWorldBossManager GetInstance
		{
			get
			{
				if (null == MemInstance)
				{
					MemInstance = new CWorldBossManager();
				}
				return MemInstance;
			}
		}

		/// <summary>
		/// Rooms by serial, as the room list gives them.
		/// </summary>
		public Dictionary<long, stRoomData> MemBossRoomLists;

		/// <summary>
		/// The room being entered or fought, and the player's own room.
		/// </summary>
		public stRoomData MemNowRoom;
		public stRoomData MemMyRoomInfo;
		public long MemNowRoomEndTime;

		/// <summary>
		/// The player's character pk, to find the player in a room's damage list.
		/// </summary>
		public uint MemMyPk;

		/// <summary>
		/// The boss the player just found: type, level, time found, and the server time then.
		/// </summary>
		public bool bosscreate;
		public int MemCreateBossBossTyep;
		public int MemCreateBossLevel;
		public long MemCreateTime;
		public long MemCurrentServerTime;
		public bool MemWorldFade;

		/// <summary>
		/// Animations of the found boss's entrance, one per boss type.
		/// </summary>
		public string[] MemBossAniFirst = { "Skill02", "Skill02", "Skill02", "Skill02" };
		public string[] MemBossAniSecond = { "Appear", "Appear", "Appear", "Appear" };
		public string[] MemBossAniLast = { "Wait", "Wait", "Wait", "Wait" };

		/// <summary>
		/// Rooms with a reward waiting, and when the last live room ends (ticks from MemCompTick).
		/// </summary>
		public int MemBossRoomRewardCnt;
		public long MemLastBossRoomTime;
		public long LastBossRoomTime;

		/// <summary>
		/// Friends taken into the fight, and the friends chosen as support.
		/// </summary>
		public List<CMyFriendData> MemFriendList;
		public List<CMyFriendData> MemSupportList;

		/// <summary>
		/// The fight: whether one runs, its id for the reward request, its length in seconds,
		/// whether the boss escaped, the boss's HP at the end, and which result replies came in.
		/// </summary>
		public bool MemWorldBossOn;
		public long MemWorldBossBattleId;
		public float MemDungeonTime;
		public bool MemWorldBossTimeOut;
		public float MemLastBossHP;
		public bool MemGetBossReward;
		public bool MemGetBossDamage;

		/// <summary>
		/// The game camera, switched off while the world boss screen shows its own.
		/// </summary>
		public Camera MemMainCam;

		private CWorldBossManager()
		{
			MemBossRoomLists = new Dictionary<long, stRoomData>();
			MemNowRoom = new stRoomData();
			MemMyRoomInfo = new stRoomData();
			MemFriendList = new List<CMyFriendData>();
			MemSupportList = new List<CMyFriendData>();
		}

		/// <summary>
		/// Monster code of boss type bosstype_ at level_.
		/// </summary>
		public int GetBossLevel(int bosstype_, int level_)
		{
			return BOSS_MONSTER_BASE + ((bosstype_ - 1) * BOSS_TYPE_STEP) + level_;
		}

		/// <summary>
		/// Monster code of the boss just found.
		/// </summary>
		public int GetBossLevel_create()
		{
			return GetBossLevel(MemCreateBossBossTyep, MemCreateBossLevel);
		}

		/// <summary>
		/// Monster code of the boss being fought.
		/// </summary>
		public int GetCurrBossCode()
		{
			return GetBossLevel(MemNowRoom.bosstype, MemNowRoom.level);
		}

		public int GetBossMaxHp(int bosstype_, int level_)
		{
			CMonsterData data = COtherXMLParser.GetInstance.GetMonsterData(GetBossLevel(bosstype_, level_));
			return (null == data) ? 0 : data.MemHp;
		}

		/// <summary>
		/// The boss monster of a monster code, null when unknown.
		/// </summary>
		public CMonsterData GetWorldBossData(long code_)
		{
			return COtherXMLParser.GetInstance.GetMonsterData((int)code_);
		}

		/// <summary>
		/// Sound of boss type bosstype_: kind_ 1 its skill (the jump of its entrance), 2 its
		/// appearance. Empty when the boss is unknown.
		/// </summary>
		public string GetBossSound(int bosstype_, int kind_)
		{
			CMonsterData data = COtherXMLParser.GetInstance.GetMonsterData(GetBossLevel(bosstype_, 1));
			if (null == data || string.IsNullOrEmpty(data.MemCreateName))
			{
				return string.Empty;
			}

			string name = data.MemCreateName.Substring(0, 1).ToUpper() + data.MemCreateName.Substring(1);

			switch (kind_)
			{
				case 1:
					return "Mon_" + name + "_Skill";
				case 2:
					return "Mon_" + name + "_Appear";
			}
			return string.Empty;
		}
	}
}
