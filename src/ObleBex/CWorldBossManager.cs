using System.Collections.Generic;
using ServerModule;
using ServerNet.Protocol.Tcp;
using UnityEngine;

namespace ObleBex
{
	/// <summary>
	/// World boss state: the rooms the server lists (MemBossRoomLists), the room being fought
	/// (MemNowRoom), the boss just found (MemCreateBoss*), the friends taken along, and the
	/// outcome of the last fight. A boss is a monster row: boss type t at level l is monster
	/// 9000 + (t - 1) * 100 + l.
	///
	/// The world boss replies (MS2_*, taken after the messenger's) have no protocol struct: they are
	/// read in CNewMassage order, a ushort RESULT_T first, a list as a ushort count (byte where said)
	/// and its entries; a room in the order of ServerModule.stRoomInfo.UnpackInfo, a damage entry in
	/// that of ServerModule.stDamageInfo.UnpackInfo, a drop in that of stBossDropBase.UnpackInfo.
	///   MS2_BOSSROOMLIST_INFO_ACK    result, list of rooms
	///   MS2_CREATE_BOSS_ROOM_ACK     result, long serial, byte boss type, byte level, int hp, long end time
	///   MS2_CHK_BOSSROOM_ACK         result, uint owner (then the server moves the player into the boss zone)
	///   MS2_ENTER_BOSSROOM_ACK       result, uint owner, int hp, int max hp, long serial
	///   MS2_ATTACK_BOSS_ROOM_ACK     result, int hp, int the player's damage
	///   MS2_ATTACK_BOSS_ROOM_NTF     uint owner, int hp
	///   MS2_BOSSROOM_DAMAGEINFO_ACK  result, int hp, string killer, byte count, damage entries
	///   MS2_SUCCESS_BOSSROOM_ACK     result, long serial (the boss is dead)
	///   MS2_TIMEOUT_BOSSROOM_NTF     result, long serial (the boss got away)
	///   MS2_BOSS_ROOM_REWARD_ACK     result, long serial, int money, list of drops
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
		/// Rooms by their place in the room list.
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

		/// <summary>
		/// Takes a world boss reply; false for any other packet.
		/// </summary>
		public bool NetRecivePacket(CNewMassage message_)
		{
			CFrameWorldBoss frame = CFrameManager.GetInstance.CurrentFrame as CFrameWorldBoss;

			switch (message_.MemPacket)
			{
				case PACKET.MS2_BOSSROOMLIST_INFO_ACK:
					{
						CNewMassage msg = new CNewMassage(message_);
						CNGUIMngr.GetInstance.CloseSmallLoad();
						if (RESULT_T.SUCCESS != CMessengerManager.ReadResult(msg))
						{
							return true;
						}

						MemMyPk = CPlayerManager.GetInstance.MyPlayerData.MemID;
						MemBossRoomLists.Clear();
						ushort count = msg - (ushort)0;
						for (int i = 0; i < count; ++i)
						{
							stRoomData room = new stRoomData();
							room.InputData(ReadRoom(msg));
							MemBossRoomLists.Add(i, room);
						}

						CUIWorldBoss win = CNGUIMngr.GetInstance.GetClassAtOpen<CUIWorldBoss>("WorldBossWin");
						if (null != win)
						{
							win.OpenDataSetting();
						}
						else
						{
							CNGUIMngr.GetInstance.OpenGUI("WorldBossWin");
						}
					}
					return true;

				case PACKET.MS2_CREATE_BOSS_ROOM_ACK:
					{
						CNewMassage msg = new CNewMassage(message_);
						if (RESULT_T.SUCCESS == CMessengerManager.ReadResult(msg))
						{
							long serial = msg - (long)0;
							MemCreateBossBossTyep = msg - (byte)0;
							MemCreateBossLevel = msg - (byte)0;
							int hp = msg - (int)0;
							MemCurrentServerTime = msg - (long)0;
							MemCreateTime = System.DateTime.Now.Ticks;
							// The town shows the found boss (CFrameTown.FindWorldBoss) with its warning.
							bosscreate = true;
							MemWorldFade = true;
						}
						// The clear window of the won dungeon waits for this reply to close.
						CNGUIMngr.GetInstance.CloseGUI("ClearWin");
					}
					return true;

				case PACKET.MS2_CHK_BOSSROOM_ACK:
					{
						CNewMassage msg = new CNewMassage(message_);
						CNGUIMngr.GetInstance.CloseSmallLoad();
						RESULT_T result = CMessengerManager.ReadResult(msg);
						if (RESULT_T.SUCCESS != result)
						{
							MemWorldBossOn = false;
							CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(result), COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
							return true;
						}
						CNGUIMngr.GetInstance.CloseGUI("WorldBossSoldierRentalWin");
						CNGUIMngr.GetInstance.CloseGUI("WorldBossWin");
					}
					return true;

				case PACKET.MS2_ENTER_BOSSROOM_ACK:
					{
						CNewMassage msg = new CNewMassage(message_);
						if (null == frame)
						{
							return true;
						}
						if (RESULT_T.SUCCESS != CMessengerManager.ReadResult(msg))
						{
							frame.EscapeWorlBossInLoading();
							return true;
						}
						uint owner = msg - (uint)0;
						int hp = msg - (int)0;
						int maxhp = msg - (int)0;
						MemWorldBossBattleId = msg - (long)0;
						if (hp <= 0)
						{
							frame.DiedWorlBossInLoading();
						}
						else
						{
							frame.StartBattle(hp);
						}
					}
					return true;

				case PACKET.MS2_ATTACK_BOSS_ROOM_ACK:
					{
						CNewMassage msg = new CNewMassage(message_);
						if (RESULT_T.SUCCESS == CMessengerManager.ReadResult(msg) && null != frame)
						{
							frame.UpdateWorldBossHP(msg - (int)0, 0, null);
						}
					}
					return true;

				case PACKET.MS2_ATTACK_BOSS_ROOM_NTF:
					{
						CNewMassage msg = new CNewMassage(message_);
						uint owner = msg - (uint)0;
						if (null != frame && owner == MemNowRoom.charpk)
						{
							frame.UpdateWorldBossHP(msg - (int)0, 0, null);
						}
					}
					return true;

				case PACKET.MS2_BOSSROOM_DAMAGEINFO_ACK:
					{
						CNewMassage msg = new CNewMassage(message_);
						if (RESULT_T.SUCCESS != CMessengerManager.ReadResult(msg))
						{
							return true;
						}

						int hp = msg - (int)0;
						string killnick = msg - string.Empty;
						byte count = msg - (byte)0;
						List<stDamageInfo> list = new List<stDamageInfo>();
						for (int i = 0; i < count; ++i)
						{
							list.Add(ReadDamage(msg));
						}

						MemNowRoom.ChangeDamageInfo(list, killnick);
						MemGetBossDamage = true;
						if (null != frame)
						{
							frame.UpdateWorldBossHP(hp, count, list);
						}
						OpenClearResult();
					}
					return true;

				case PACKET.MS2_SUCCESS_BOSSROOM_ACK:
					{
						CNewMassage msg = new CNewMassage(message_);
						if (RESULT_T.SUCCESS != CMessengerManager.ReadResult(msg))
						{
							return true;
						}

						MemWorldBossBattleId = msg - (long)0;
						AsyncSocketSampleApp.FrmClient.GetInstance.OnWorldBossReward(MemWorldBossBattleId);
						// The boss falls; the battle asks for the damage list and ends won.
						if (null != frame)
						{
							frame.UpdateWorldBossHP(0, 0, null);
						}
					}
					return true;

				case PACKET.MS2_TIMEOUT_BOSSROOM_NTF:
					{
						if (null != frame)
						{
							frame.StopBattle();
						}
					}
					return true;

				case PACKET.MS2_BOSS_ROOM_REWARD_ACK:
					{
						CNewMassage msg = new CNewMassage(message_);
						// A refused reward leaves the list empty, so the result window still opens.
						List<_stBossDropBase> drops = new List<_stBossDropBase>();
						if (RESULT_T.SUCCESS == CMessengerManager.ReadResult(msg))
						{
							long serial = msg - (long)0;
							int money = msg - (int)0;
							ushort count = msg - (ushort)0;
							for (int i = 0; i < count; ++i)
							{
								stBossDropBase info = new stBossDropBase();
								info.UnpackInfo(msg);
								_stBossDropBase drop = new _stBossDropBase();
								drop.droptarget = info.droptarget;
								drop.droptype = info.droptype;
								drop.code = info.code;
								drops.Add(drop);
							}
						}

						CWorldBossRewardData.GetInstance.SetData(drops);
						MemGetBossReward = true;
						OpenClearResult();
					}
					return true;
			}

			return false;
		}

		/// <summary>
		/// The result window of the fight waits at its world boss panel until both the reward and
		/// the damage list are in.
		/// </summary>
		private void OpenClearResult()
		{
			CUI_DungeonClear clear = CNGUIMngr.GetInstance.GetClassAtOpen<CUI_DungeonClear>("ClearWin");
			if (null != clear)
			{
				clear.OpenReal();
			}
		}

		private static global::stRoomInfo ReadRoom(CNewMassage msg_)
		{
			ServerModule.stRoomInfo info = new ServerModule.stRoomInfo();
			info.UnpackInfo(msg_);

			global::stRoomInfo room = new global::stRoomInfo();
			room.ownerpk = info.charpk;
			room.level = info.level;
			room.isbattle = info.isbattle;
			room.endtime = (long)info.endtime;
			room.ownernick = info.ownernick;
			room.isdead = info.isdead;
			room.ihp = info.ihp;
			room.killnick = info.killnick;
			room.bosstype = info.bosstype;
			foreach (ServerModule.stDamageInfo damage in info.battlelist)
			{
				room.battlelist.Add(ToDamage(damage));
			}
			return room;
		}

		private static global::stDamageInfo ReadDamage(CNewMassage msg_)
		{
			ServerModule.stDamageInfo info = new ServerModule.stDamageInfo();
			info.UnpackInfo(msg_);
			return ToDamage(info);
		}

		private static global::stDamageInfo ToDamage(ServerModule.stDamageInfo info_)
		{
			global::stDamageInfo damage = new global::stDamageInfo();
			damage.charpk = info_.charpk;
			damage.nick = info_.nick;
			damage.damage = info_.damage;
			damage.level = info_.level;
			return damage;
		}
	}
}
