// Stand-in for the game server: dungeons (entering, the clear's reward, leaving, sweeping), the tower,
// the world boss rooms and the rank battle. The world boss replies the protocol declares no struct
// for go raw (ushort result, then the values listed at each one).
using System;
using System.Collections.Generic;
using ObleBex;
using ServerModule;
using ServerNet.Protocol.Tcp;

namespace GameServer
{
	public partial class CServerDispatcher
	{
		#region dungeons
		private bool InDungeon(CServerCharacter c_)
		{
			return c_.MemZoneCode != MemServer.MemTownZoneCode;
		}

		private void OnCreateDungeon(CServerSession s_, CNewMassage m_)
		{
			X2G_WD_CREATEDUNGEON_REQ req = Body<X2G_WD_CREATEDUNGEON_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_WD_CREATEDUNGEON_REQ))
				return;
			if (0 == req.zonecode || req.zonecode == MemServer.MemTownZoneCode)
			{
				Fail(s_, PACKET.X2G_WD_CREATEDUNGEON_REQ, RESULT_T.ERR_NOT_FOUND_NEXT_ZONECODE, "no dungeon " + req.zonecode);
				return;
			}

			X2G_WD_CREATEDUNGEON_ACK ack = New<X2G_WD_CREATEDUNGEON_ACK>();
			ack.result = RESULT_T.SUCCESS;
			s_.Send(PACKET.X2G_WD_CREATEDUNGEON_ACK, ack);
			EnterZone(s_, req.zonecode, true);
		}

		// A floor up to the one to climb next, in its zone (MemTowerZoneCode + floor).
		private void OnCreateTower(CServerSession s_, CNewMassage m_)
		{
			X2G_WD_INFINITY_CREATEDUNGEON_REQ req = Body<X2G_WD_INFINITY_CREATEDUNGEON_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_WD_INFINITY_CREATEDUNGEON_REQ))
				return;
			if (0 == req.dungeonfloor || s_.MemCharacter.MemBestFloor < req.dungeonfloor)
			{
				Fail(s_, PACKET.X2G_WD_INFINITY_CREATEDUNGEON_REQ, RESULT_T.ERR_WRONG_INITFLOOR, "floor " + req.dungeonfloor + " is not open");
				return;
			}

			X2G_WD_INFINITY_CREATEDUNGEON_ACK ack = New<X2G_WD_INFINITY_CREATEDUNGEON_ACK>();
			ack.result = RESULT_T.SUCCESS;
			s_.Send(PACKET.X2G_WD_INFINITY_CREATEDUNGEON_ACK, ack);
			EnterZone(s_, MemServer.MemTowerZoneCode + req.dungeonfloor, true);
		}

		private CServerZoneReward ZoneReward(uint zone_)
		{
			CServerZoneReward reward = new CServerZoneReward();
			reward.MemZoneCode = zone_;
			reward.MemExp = MemServer.MemDefaultZoneExp;
			reward.MemMoney = MemServer.MemDefaultZoneMoney;
			return reward;
		}

		// The chest given: money, or one item of its code.
		private void GiveChest(CServerSession s_, _successZoneDrop chest_)
		{
			CServerCharacter c = s_.MemCharacter;
			c.MemMoney += chest_.gamemoney_;
			if ((byte)CATEGORIZE.CATEGORIZE_ITEMTYPE == chest_.droptype && 0 != chest_.dropitemcode && false == c.IsInventoryFull)
				SendInsertItems(s_, new List<CServerItem> { c.AddItem(chest_.dropitemcode, Math.Max((byte)1, chest_.count)) });
		}

		// One clear of the zone: its exp and money for the character, its exp for the party soldiers,
		// the first chest, one more clear counted. The exps in the answer are the totals after it.
		private List<_stRewardTarget> Clear(CServerSession s_, CServerZoneReward reward_)
		{
			CServerCharacter c = s_.MemCharacter;
			c.MemExp += reward_.MemExp;
			c.MemMoney += reward_.MemMoney;
			byte clears;
			c.MemClearedZones.TryGetValue(reward_.MemZoneCode, out clears);
			c.MemClearedZones[reward_.MemZoneCode] = (byte)Math.Min(byte.MaxValue, clears + 1);
			if (reward_.MemZoneCode == MemServer.MemTowerZoneCode + c.MemBestFloor)
				c.MemBestFloor++;

			List<_stRewardTarget> targets = new List<_stRewardTarget>();
			targets.Add(new _stRewardTarget { attackerslot = 0, exp_ = c.MemExp });
			foreach (CServerCard card in c.MemCards)
			{
				if (0 == card.MemSlot)
					continue;
				card.MemExp += reward_.MemExp;
				targets.Add(new _stRewardTarget { attackerslot = card.MemSlot, exp_ = card.MemExp });
			}
			if (0 < reward_.MemDrops.Count)
				GiveChest(s_, reward_.MemDrops[0]);
			return targets;
		}

		// The level the character's exp has reached (one a MemLevelExp), told when it rose.
		private void LevelUp(CServerSession s_)
		{
			CServerCharacter c = s_.MemCharacter;
			int level = Math.Min(byte.MaxValue, 1 + c.MemExp / Math.Max(1, MemServer.MemLevelExp));
			if (level <= c.MemLevel)
				return;
			c.MemLevel = (byte)level;
			X2G_CH_LEVEL_UP_ACK ack = New<X2G_CH_LEVEL_UP_ACK>();
			ack.levelupobject.Add(new _stLevelupObject { id_ = c.MemCharPk, level_ = c.MemLevel, exp_ = c.MemExp, satiation = c.MemSatiation, maxsatiation = c.MemSatiation });
			s_.Send(PACKET.X2G_CH_LEVEL_UP_ACK, ack);
		}

		// count_ clears for the achievements that count them; those they change are told.
		private void CountClears(CServerSession s_, int count_)
		{
			X2G_AC_CHAR_ACHIEVEMENT_UPDATE_ACK ack = New<X2G_AC_CHAR_ACHIEVEMENT_UPDATE_ACK>();
			foreach (CServerAchievement achievement in s_.MemCharacter.MemAchievements)
			{
				if (0 == achievement.MemClearGoal || (byte)eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_PROGRESS != achievement.MemStatus)
					continue;
				achievement.MemValue = Math.Min(achievement.MemClearGoal, achievement.MemValue + (uint)count_);
				if (achievement.MemClearGoal == achievement.MemValue)
					achievement.MemStatus = (byte)eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_SUCCESS;
				ack.vecAchievement.Add(achievement.ToData());
			}
			if (0 < ack.vecAchievement.Count)
				s_.Send(PACKET.X2G_AC_CHAR_ACHIEVEMENT_UPDATE_ACK, ack);
		}

		// The clear of the dungeon the character is in; the client waits for X2G_BT_ZONEREWARD_ACK.
		private void OnBattleReward(CServerSession s_, CNewMassage m_)
		{
			Body<X2G_BT_REWARD_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_BT_REWARD_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			if (false == InDungeon(c))
			{
				Fail(s_, PACKET.X2G_BT_REWARD_REQ, RESULT_T.ERR_NOT_FOUND_NEXT_ZONECODE, "not in a dungeon");
				return;
			}

			CServerZoneReward reward = ZoneReward(c.MemZoneCode);
			s_.MemLastReward = reward;

			X2G_BT_ZONEREWARD_ACK ack = New<X2G_BT_ZONEREWARD_ACK>();
			ack.zonereward.AddRange(Clear(s_, reward));
			ack.data.AddRange(reward.MemDrops);
			ack.zoneexp = reward.MemExp;
			ack.zonemoney = reward.MemMoney;
			s_.Send(PACKET.X2G_BT_ZONEREWARD_ACK, ack);
			LevelUp(s_);
			CountClears(s_, 1);
		}

		// Raw: byte box (1 when the second chest was bought). Back to the town, with the money after.
		private void OnDungeonOut(CServerSession s_, CNewMassage m_)
		{
			byte box = m_ - (byte)0;
			if (false == Playing(s_, PACKET.X2G_WD_DUNGEONOUT_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			CServerZoneReward reward = s_.MemLastReward;
			RESULT_T result = RESULT_T.SUCCESS;
			if (false == InDungeon(c))
				result = RESULT_T.ERR_NOT_FOUND_NEXT_ZONECODE;
			else if (1 == box && (null == reward || reward.MemDrops.Count < 2))
				result = RESULT_T.ERR_ITEM_BUY_ITEM_NOT_FOUND;
			else if (1 == box && c.MemMoney < reward.MemDrops[1].buymoney)
				result = RESULT_T.ERR_NEED_MONEY;
			if (RESULT_T.SUCCESS != result)
			{
				Fail(s_, PACKET.X2G_WD_DUNGEONOUT_REQ, result, "can't leave the dungeon (box " + box + ")");
				return;
			}

			if (1 == box)
			{
				c.MemMoney -= reward.MemDrops[1].buymoney;
				GiveChest(s_, reward.MemDrops[1]);
			}
			s_.MemLastReward = null;

			X2G_WD_DUNGEONOUT_ACK ack = new X2G_WD_DUNGEONOUT_ACK();
			ack.Initialize();
			ack.result = RESULT_T.SUCCESS;
			s_.Send(PACKET.X2G_WD_DUNGEONOUT_ACK, ack);
			SendMoney(s_);
			EnterZone(s_, MemServer.MemTownZoneCode, true);
		}

		// sweepCount clears of a zone cleared before, each using a sweep ticket when one is set
		// (MemSweepTicketCode).
		private void OnSweep(CServerSession s_, CNewMassage m_)
		{
			X2G_BT_SWEEP_REQ req = Body<X2G_BT_SWEEP_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_BT_SWEEP_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			int count = Math.Max(1, (int)req.sweepCount);
			CServerItem ticket = 0 == MemServer.MemSweepTicketCode ? null : c.FindItemByCode(MemServer.MemSweepTicketCode);
			RESULT_T result = RESULT_T.SUCCESS;
			if (false == c.MemClearedZones.ContainsKey(req.zonecode))
				result = RESULT_T.ERR_NOT_FOUND_NEXT_ZONECODE;
			else if (0 != MemServer.MemSweepTicketCode && (null == ticket || ticket.MemCount < count))
				result = RESULT_T.ERR_NOT_EXIST_SWEEPTICKET;
			if (RESULT_T.SUCCESS != result)
			{
				Fail(s_, PACKET.X2G_BT_SWEEP_REQ, result, "can't sweep zone " + req.zonecode + " x" + count);
				return;
			}

			CServerZoneReward reward = ZoneReward(req.zonecode);
			X2G_BT_SWEEP_ACK ack = New<X2G_BT_SWEEP_ACK>();
			ack.result = RESULT_T.SUCCESS;
			for (int i = 0; i < count; i++)
			{
				_stSweepDungeonResult one = new _stSweepDungeonResult();
				one.success = true;
				one.rewardTarget = Clear(s_, reward);
				if (0 < reward.MemDrops.Count)
					one.dropInfo = reward.MemDrops[0];
				one.zoneexp = reward.MemExp;
				one.zonemoney = reward.MemMoney;
				ack.lstResult.Add(one);
			}
			ack.sweepcount = c.MemClearedZones[req.zonecode];
			s_.Send(PACKET.X2G_BT_SWEEP_ACK, ack);
			LevelUp(s_);
			CountClears(s_, count);

			if (null != ticket)
			{
				ticket.MemCount -= (byte)count;
				if (0 == ticket.MemCount)
					c.MemItems.Remove(ticket);
				X2G_IT_UPDATE_ITEM_NTF update = new X2G_IT_UPDATE_ITEM_NTF();
				update.Initialize();
				update.updateitem.Add(new _stUpdateItemcard { charpk = c.MemCharPk, itemindex_ = ticket.MemItemIndex, itemcount_ = ticket.MemCount });
				s_.Send(PACKET.X2G_IT_UPDATE_ITEM_NTF, update);
			}
			SendMoney(s_);
		}

		// No reply code: the death is only logged.
		private void OnDungeonDeath(CServerSession s_, CNewMassage m_)
		{
			if (false == Playing(s_, PACKET.X2G_CHAR_DUNGEON_DEATH_REQ))
				return;
			Log(s_, PACKET.X2G_CHAR_DUNGEON_DEATH_REQ, "died in zone " + s_.MemCharacter.MemZoneCode + " (no reply code)");
		}

		// Each option bit bought costs MemBattleOptionCost.
		private void OnBattleOption(CServerSession s_, CNewMassage m_)
		{
			X2G_WD_BATTLEOPTION_REQ req = Body<X2G_WD_BATTLEOPTION_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_WD_BATTLEOPTION_REQ))
				return;

			int bits = 0;
			for (int option = req.battleoption; 0 != option; option &= option - 1)
				bits++;
			int cost = bits * MemServer.MemBattleOptionCost;
			CServerCharacter c = s_.MemCharacter;
			if (c.MemMoney < cost)
			{
				Fail(s_, PACKET.X2G_WD_BATTLEOPTION_REQ, RESULT_T.ERR_NEED_MONEY, "options " + req.battleoption + " cost " + cost);
				return;
			}
			c.MemMoney -= cost;

			X2G_WD_BATTLEOPTION_ACK ack = New<X2G_WD_BATTLEOPTION_ACK>();
			ack.result = RESULT_T.SUCCESS;
			ack.money = c.MemMoney;
			s_.Send(PACKET.X2G_WD_BATTLEOPTION_ACK, ack);
		}

		// A buff drawn from 1 to MemRandomBuffKinds for MemRandomBuffCost; savetype 2 keeps it as the
		// second buff.
		private void OnRandomBuff(CServerSession s_, CNewMassage m_)
		{
			X2G_WD_RANDOMBUFFINFO_REQ req = Body<X2G_WD_RANDOMBUFFINFO_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_WD_RANDOMBUFFINFO_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			if (c.MemMoney < MemServer.MemRandomBuffCost)
			{
				Fail(s_, PACKET.X2G_WD_RANDOMBUFFINFO_REQ, RESULT_T.ERR_NEED_MONEY, "a buff costs " + MemServer.MemRandomBuffCost);
				return;
			}
			c.MemMoney -= MemServer.MemRandomBuffCost;
			byte buff = (byte)MemServer.MemRandom.Next(1, MemServer.MemRandomBuffKinds + 1);
			if (2 == req.savetype)
				c.MemRandBuff2 = buff;
			else
				c.MemRandBuff = buff;

			X2G_WD_RANDOMBUFFINFO_ACK ack = New<X2G_WD_RANDOMBUFFINFO_ACK>();
			ack.result = RESULT_T.SUCCESS;
			ack.savetype = req.savetype;
			ack.randbufftype = buff;
			ack.money = c.MemMoney;
			s_.Send(PACKET.X2G_WD_RANDOMBUFFINFO_ACK, ack);
		}
		#endregion

		#region world boss
		private CServerBossRoom FindBossRoom(uint ownerpk_)
		{
			return MemServer.MemBossRooms.Find(p => p.MemOwner.MemCharPk == ownerpk_ && false == p.MemFinished);
		}

		private void LeaveBossRoom(CServerSession s_)
		{
			if (null == s_.MemBossRoom)
				return;
			s_.MemBossRoom.MemInside.Remove(s_.MemCharacter.MemCharPk);
			s_.MemBossRoom = null;
		}

		// Raw answer: ushort result, ushort count, then per room (the client's stRoomInfo.UnpackInfo)
		// uint owner charpk, byte level, byte in battle, ulong end time, string owner nickname, byte
		// state (0 live, 1 dead, 2 gone), int boss hp, string killer, byte boss type, and its damage
		// list. The rooms of the character and its friends that are still open.
		private void OnBossList(CServerSession s_, CNewMassage m_)
		{
			if (false == Playing(s_, PACKET.MS2_BOSSROOMLIST_INFO_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			List<CServerBossRoom> rooms = MemServer.MemBossRooms.FindAll(p => false == p.MemFinished
				&& (p.MemOwner == c || c.MemFriends.Contains(p.MemOwner.MemCharPk)));
			CNewMassage message = CServerSession.Raw(PACKET.MS2_BOSSROOMLIST_INFO_ACK) + (ushort)RESULT_T.SUCCESS + (ushort)rooms.Count;
			foreach (CServerBossRoom room in rooms)
			{
				message += room.MemOwner.MemCharPk;
				message += room.MemLevel;
				message += (byte)(0 < room.MemInside.Count ? 1 : 0);
				message += (ulong)room.MemEndTime;
				message += CServerSession.Text(room.MemOwner.MemNickName);
				message += (byte)(room.IsDead ? 1 : (room.MemEndTime <= DateTime.Now.Ticks ? 2 : 0));
				message += room.MemHp;
				message += CServerSession.Text(room.MemKillNick);
				message += room.MemBossType;
				message += (ushort)room.MemAttackers.Count;
				message = AddDamageList(message, room, room.MemAttackers.Count);
			}
			s_.SendRaw(message);
		}

		// The first count_ attackers (the client's stDamageInfo.UnpackInfo): uint charpk, string
		// nickname, int damage, byte level, uint account pk.
		private CNewMassage AddDamageList(CNewMassage message_, CServerBossRoom room_, int count_)
		{
			for (int i = 0; i < count_; i++)
			{
				CServerCharacter attacker = MemServer.FindCharacter(room_.MemAttackers[i]);
				message_ += room_.MemAttackers[i];
				message_ += CServerSession.Text(null == attacker ? string.Empty : attacker.MemNickName);
				message_ += room_.MemDamage[room_.MemAttackers[i]];
				message_ += null == attacker ? (byte)0 : attacker.MemLevel;
				message_ += null == attacker ? 0u : attacker.MemAccount.MemAccountPk;
			}
			return message_;
		}

		// One open room per character, with a boss of MemBossHp for 30 minutes. Raw answer: ushort
		// result, long serial, byte boss type, byte level, int hp, long end time.
		private void OnBossCreate(CServerSession s_, CNewMassage m_)
		{
			if (false == Playing(s_, PACKET.MS2_CREATE_BOSS_ROOM_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			if (null != FindBossRoom(c.MemCharPk))
			{
				Fail(s_, PACKET.MS2_CREATE_BOSS_ROOM_REQ, FAIL_ALREADY, "a boss room is open already");
				return;
			}

			CServerBossRoom room = new CServerBossRoom();
			room.MemSerial = CGameServer.NextBossSerial();
			room.MemOwner = c;
			room.MemLevel = c.MemLevel;
			room.MemHp = MemServer.MemBossHp;
			room.MemMaxHp = MemServer.MemBossHp;
			room.MemEndTime = DateTime.Now.AddMinutes(30).Ticks;
			MemServer.MemBossRooms.Add(room);

			s_.SendRaw(CServerSession.Raw(PACKET.MS2_CREATE_BOSS_ROOM_ACK) + (ushort)RESULT_T.SUCCESS + room.MemSerial + room.MemBossType + room.MemLevel + room.MemHp + room.MemEndTime);
		}

		// Raw answer: ushort result, byte has a room (1 or 0), long its serial.
		private void OnBossIsMine(CServerSession s_, CNewMassage m_)
		{
			if (false == Playing(s_, PACKET.MS2_CHK_ISMYBOSSROOM_REQ))
				return;

			CServerBossRoom room = FindBossRoom(s_.MemCharacter.MemCharPk);
			s_.SendRaw(CServerSession.Raw(PACKET.MS2_CHK_ISMYBOSSROOM_ACK) + (ushort)RESULT_T.SUCCESS + (byte)(null == room ? 0 : 1) + (null == room ? 0L : room.MemSerial));
		}

		private RESULT_T CheckBossRoom(CServerSession s_, uint ownerpk_, out CServerBossRoom room_)
		{
			room_ = FindBossRoom(ownerpk_);
			if (null == room_ || (room_.MemOwner != s_.MemCharacter && false == s_.MemCharacter.MemFriends.Contains(ownerpk_)))
				return FAIL_NOT_FOUND;
			if (room_.IsDead || room_.MemEndTime <= DateTime.Now.Ticks)
				return RESULT_T.ERR_RANK_BATTLE_CLEAR_TIME;
			return RESULT_T.SUCCESS;
		}

		// Raw: uint owner, int battle option, uint friend 1, uint friend 2. Raw answer: ushort result,
		// uint owner; then the move into the world boss zone, where the client asks to enter.
		private void OnBossCheck(CServerSession s_, CNewMassage m_)
		{
			uint owner = m_ - (uint)0;
			int option = m_ - 0;
			uint friend1 = m_ - (uint)0;
			uint friend2 = m_ - (uint)0;
			if (false == Playing(s_, PACKET.MS2_CHK_BOSSROOM_REQ))
				return;

			CServerBossRoom room;
			RESULT_T result = CheckBossRoom(s_, owner, out room);
			if (RESULT_T.SUCCESS != result)
			{
				Fail(s_, PACKET.MS2_CHK_BOSSROOM_REQ, result, "can't go into the boss room of " + owner);
				return;
			}
			s_.SendRaw(CServerSession.Raw(PACKET.MS2_CHK_BOSSROOM_ACK) + (ushort)RESULT_T.SUCCESS + owner);
			EnterZone(s_, MemServer.MemWorldBossZoneCode, true);
		}

		// Raw: uint owner, sent from the world boss zone. Raw answer: ushort result, uint owner, int
		// hp, int max hp, long serial.
		private void OnBossEnter(CServerSession s_, CNewMassage m_)
		{
			uint owner = m_ - (uint)0;
			if (false == Playing(s_, PACKET.MS2_ENTER_BOSSROOM_REQ))
				return;

			CServerBossRoom room;
			RESULT_T result = CheckBossRoom(s_, owner, out room);
			if (RESULT_T.SUCCESS != result)
			{
				Fail(s_, PACKET.MS2_ENTER_BOSSROOM_REQ, result, "can't go into the boss room of " + owner);
				return;
			}

			LeaveBossRoom(s_);
			s_.MemBossRoom = room;
			if (false == room.MemInside.Contains(s_.MemCharacter.MemCharPk))
				room.MemInside.Add(s_.MemCharacter.MemCharPk);

			s_.SendRaw(CServerSession.Raw(PACKET.MS2_ENTER_BOSSROOM_ACK) + (ushort)RESULT_T.SUCCESS + owner + room.MemHp + room.MemMaxHp + room.MemSerial);
		}

		// Raw: uint owner, int damage. Raw answer: ushort result, int hp left, int the attacker's
		// total damage. The others inside get MS2_ATTACK_BOSS_ROOM_NTF raw: uint owner, int hp left.
		private void OnBossAttack(CServerSession s_, CNewMassage m_)
		{
			uint owner = m_ - (uint)0;
			int damage = m_ - 0;
			if (false == Playing(s_, PACKET.MS2_ATTACK_BOSS_ROOM_REQ))
				return;

			CServerBossRoom room = s_.MemBossRoom;
			if (null == room || room.MemOwner.MemCharPk != owner || room.IsDead || damage < 0)
			{
				Fail(s_, PACKET.MS2_ATTACK_BOSS_ROOM_REQ, FAIL_NOT_FOUND, "not fighting in the boss room of " + owner);
				return;
			}

			CServerCharacter c = s_.MemCharacter;
			room.AddDamage(c.MemCharPk, damage);
			if (room.IsDead && string.IsNullOrEmpty(room.MemKillNick))
				room.MemKillNick = c.MemNickName;

			s_.SendRaw(CServerSession.Raw(PACKET.MS2_ATTACK_BOSS_ROOM_ACK) + (ushort)RESULT_T.SUCCESS + room.MemHp + room.MemDamage[c.MemCharPk]);
			foreach (CServerSession session in MemServer.Sessions())
			{
				if (session != s_ && session.MemBossRoom == room)
					session.SendRaw(CServerSession.Raw(PACKET.MS2_ATTACK_BOSS_ROOM_NTF) + owner + room.MemHp);
			}
		}

		// Raw: uint owner. Raw answer: ushort result, int hp, string killer, byte count, then the
		// attackers as in the room list.
		private void OnBossDamage(CServerSession s_, CNewMassage m_)
		{
			uint owner = m_ - (uint)0;
			if (false == Playing(s_, PACKET.MS2_BOSSROOM_DAMAGEINFO_REQ))
				return;

			CServerBossRoom room = MemServer.MemBossRooms.Find(p => p.MemOwner.MemCharPk == owner);
			if (null == room)
			{
				Fail(s_, PACKET.MS2_BOSSROOM_DAMAGEINFO_REQ, FAIL_NOT_FOUND, "no boss room of " + owner);
				return;
			}

			byte count = (byte)Math.Min(byte.MaxValue, room.MemAttackers.Count);
			CNewMassage message = CServerSession.Raw(PACKET.MS2_BOSSROOM_DAMAGEINFO_ACK) + (ushort)RESULT_T.SUCCESS + room.MemHp + CServerSession.Text(room.MemKillNick) + count;
			message = AddDamageList(message, room, count);
			s_.SendRaw(message);
		}

		// Raw: uint owner. The client asks when its boss fell; the hit that felled it is not reported,
		// so the boss's hp left goes to the sender as the last hit, unless the room's time is up. The
		// request has no reply code: the end is told once, with MS2_SUCCESS_BOSSROOM_ACK (boss dead)
		// or MS2_TIMEOUT_BOSSROOM_NTF (boss alive), raw: ushort result, long serial.
		private void OnBossFinish(CServerSession s_, CNewMassage m_)
		{
			uint owner = m_ - (uint)0;
			if (false == Playing(s_, PACKET.MS2_FINISH_BOSS_ROOM_REQ))
				return;

			CServerBossRoom room = s_.MemBossRoom;
			if (null == room || room.MemOwner.MemCharPk != owner || room.MemFinished)
			{
				Log(s_, PACKET.MS2_FINISH_BOSS_ROOM_REQ, "not in the open boss room of " + owner + " (no reply code)");
				return;
			}

			if (false == room.IsDead && DateTime.Now.Ticks < room.MemEndTime)
			{
				room.AddDamage(s_.MemCharacter.MemCharPk, room.MemHp);
				room.MemKillNick = s_.MemCharacter.MemNickName;
			}
			room.MemFinished = true;
			PACKET end = room.IsDead ? PACKET.MS2_SUCCESS_BOSSROOM_ACK : PACKET.MS2_TIMEOUT_BOSSROOM_NTF;
			s_.SendRaw(CServerSession.Raw(end) + (ushort)RESULT_T.SUCCESS + room.MemSerial);
		}

		private void OnBossOut(CServerSession s_, CNewMassage m_)
		{
			MS2_OUT_BOSSROOM_REQ req = Body<MS2_OUT_BOSSROOM_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.MS2_OUT_BOSSROOM_REQ))
				return;
			if (null == s_.MemBossRoom || s_.MemBossRoom.MemOwner.MemCharPk != req.charpkofbossowner)
			{
				Fail(s_, PACKET.MS2_OUT_BOSSROOM_REQ, FAIL_NOT_FOUND, "not in the boss room of " + req.charpkofbossowner);
				return;
			}
			LeaveBossRoom(s_);

			MS2_OUT_BOSSROOM_ACK ack = New<MS2_OUT_BOSSROOM_ACK>();
			ack.result = RESULT_T.SUCCESS;
			s_.Send(PACKET.MS2_OUT_BOSSROOM_ACK, ack);
		}

		// Raw: long serial. Each who hit the boss of a killed room takes MemBossRewardMoney once.
		// Raw answer: ushort result, long serial, int money after, ushort count, then per drop (the
		// client's stBossDropBase.UnpackInfo) byte target (2: joined), byte type (0: gold), int code
		// (the amount).
		private void OnBossReward(CServerSession s_, CNewMassage m_)
		{
			long serial = m_ - 0L;
			if (false == Playing(s_, PACKET.MS2_BOSS_ROOM_REWARD_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			CServerBossRoom room = MemServer.MemBossRooms.Find(p => p.MemSerial == serial);
			RESULT_T result = RESULT_T.SUCCESS;
			if (null == room || false == room.IsDead || false == room.MemDamage.ContainsKey(c.MemCharPk))
				result = RESULT_T.ERR_QUEST_BAD_STATUS_FOR_REWARD;
			else if (room.MemRewarded.Contains(c.MemCharPk))
				result = FAIL_ALREADY;
			if (RESULT_T.SUCCESS != result)
			{
				Fail(s_, PACKET.MS2_BOSS_ROOM_REWARD_REQ, result, "no boss reward from room " + serial);
				return;
			}

			room.MemRewarded.Add(c.MemCharPk);
			c.MemMoney += MemServer.MemBossRewardMoney;
			s_.SendRaw(CServerSession.Raw(PACKET.MS2_BOSS_ROOM_REWARD_ACK) + (ushort)RESULT_T.SUCCESS + serial + c.MemMoney
				+ (ushort)1 + (byte)2 + (byte)0 + MemServer.MemBossRewardMoney);
			SendMoney(s_);
		}
		#endregion

		#region rank battle
		// 1 for the best score, counting every character.
		private int RankOf(CServerCharacter c_)
		{
			int rank = 1;
			foreach (CServerCharacter other in MemServer.AllCharacters())
			{
				if (other.MemRankScore > c_.MemRankScore)
					rank++;
			}
			return rank;
		}

		private List<_stBattleMercenaryInfo> BattleCards(CServerCharacter c_)
		{
			List<_stBattleMercenaryInfo> list = new List<_stBattleMercenaryInfo>();
			foreach (CServerCard card in c_.MemCards)
			{
				if (0 == card.MemSlot)
					continue;

				_stBattleMercenaryInfo info = new _stBattleMercenaryInfo();
				info.mercode_ = card.MemCode;
				info.slot_ = card.MemSlot;
				info.enchant_ = card.MemEnchant;
				info.level_ = card.MemLevel;
				info.equip_ = new List<_stEquipData>();
				foreach (CServerItem item in c_.MemItems)
				{
					if (item.IsEquipped && item.MemOwnerPk == card.MemPk)
						info.equip_.Add(item.ToEquipData());
				}
				list.Add(info);
			}
			return list;
		}

		// Raw-less. The character's rank among all and the first ten.
		private void OnRankCheckIn(CServerSession s_, CNewMassage m_)
		{
			Body<X2G_VS_CHAR_RANK_BATTLE_CHECK_IN_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_VS_CHAR_RANK_BATTLE_CHECK_IN_REQ))
				return;

			List<CServerCharacter> all = new List<CServerCharacter>(MemServer.AllCharacters());
			all.Sort((a, b) => b.MemRankScore.CompareTo(a.MemRankScore));

			X2G_VS_CHAR_RANK_BATTLE_CHECK_IN_ACK ack = New<X2G_VS_CHAR_RANK_BATTLE_CHECK_IN_ACK>();
			ack.result = RESULT_T.SUCCESS;
			ack.MemRankPk = s_.MemCharacter.MemCharPk;
			ack.MemRank = RankOf(s_.MemCharacter);
			ack.MemTotalCnt = all.Count;
			for (int i = 0; i < all.Count && i < 10; i++)
			{
				_sRankingUsers user = new _sRankingUsers();
				user.MemScore = all[i].MemRankScore;
				user.MemJobCode = all[i].MemCharCode;
				user.MemName = all[i].MemNickName;
				user.MemRank = RankOf(all[i]);
				user.MemLevel = all[i].MemLevel;
				ack.lstRankInfo.Add(user);
			}
			s_.Send(PACKET.X2G_VS_CHAR_RANK_BATTLE_CHECK_IN_ACK, ack);
		}

		// type_ 1: the other character with the score nearest this one's; 2: the one of the revenge
		// entry revengepk_.
		private void OnRankMatch(CServerSession s_, CNewMassage m_)
		{
			X2G_VS_CHAR_RANK_MATCH_REQ req = Body<X2G_VS_CHAR_RANK_MATCH_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_VS_CHAR_RANK_MATCH_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			CServerCharacter rival = null;
			if (2 == req.type_)
			{
				int index = c.MemRevenges.FindIndex(p => p.revengepk_ == req.revengepk_);
				if (0 <= index)
					rival = MemServer.FindCharacter(c.MemRevenges[index].revengecharnick_);
			}
			else
			{
				foreach (CServerCharacter other in MemServer.AllCharacters())
				{
					if (other == c)
						continue;
					if (null == rival || Math.Abs(other.MemRankScore - c.MemRankScore) < Math.Abs(rival.MemRankScore - c.MemRankScore))
						rival = other;
				}
			}
			if (null == rival)
			{
				// No code says "nobody to fight"; the ranking store's one is the nearest.
				Fail(s_, PACKET.X2G_VS_CHAR_RANK_MATCH_REQ, RESULT_T.ERR_REDIS_SERVER_DOWN, "no rival" + (2 == req.type_ ? " for revenge " + req.revengepk_ : string.Empty));
				return;
			}
			s_.MemRankRival = rival;
			s_.MemRankRevengePk = 2 == req.type_ ? req.revengepk_ : 0;

			_stBattleUserInfo info = new _stBattleUserInfo();
			info.job_ = rival.MemCharCode;
			info.level_ = rival.MemLevel;
			info.rank_ = RankOf(rival);
			info.score_ = (uint)Math.Max(0, rival.MemRankScore);
			info.titlecode = rival.MemTitleCode;
			info.titlehonor = rival.MemTitleHonor;
			info.nickname_ = rival.MemNickName;
			info.equip_ = new List<_stEquipData>();
			foreach (CServerItem item in rival.MemItems)
			{
				if (item.IsEquipped && 0 == item.MemOwnerPk)
					info.equip_.Add(item.ToEquipData());
			}
			info.battlemer_ = BattleCards(rival);
			info.skillinfo_ = new List<_stSkillInfo> { SkillInfo(rival) };

			X2G_VS_CHAR_RANK_MATCH_ACK ack = New<X2G_VS_CHAR_RANK_MATCH_ACK>();
			ack.result_ = RESULT_T.SUCCESS;
			ack.vecUserInfo.Add(info);
			ack.type = req.type_;
			ack.value = rival.MemCharPk;
			s_.Send(PACKET.X2G_VS_CHAR_RANK_MATCH_ACK, ack);
		}

		// type 1 goes into the rank battle zone against the rival matched, 2 back to the town.
		private void OnRankInOut(CServerSession s_, CNewMassage m_)
		{
			X2G_VS_CHAR_RANK_BATTLE_IN_OUT_REQ req = Body<X2G_VS_CHAR_RANK_BATTLE_IN_OUT_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_VS_CHAR_RANK_BATTLE_IN_OUT_REQ))
				return;
			if ((1 != req.type && 2 != req.type) || (1 == req.type && null == s_.MemRankRival))
			{
				Fail(s_, PACKET.X2G_VS_CHAR_RANK_BATTLE_IN_OUT_REQ, FAIL_PROTOCOL, 1 == req.type ? "no rival matched" : "type " + req.type);
				return;
			}

			X2G_VS_CHAR_RANK_BATTLE_IN_OUT_ACK ack = New<X2G_VS_CHAR_RANK_BATTLE_IN_OUT_ACK>();
			ack.result = RESULT_T.SUCCESS;
			ack.type = req.type;
			s_.Send(PACKET.X2G_VS_CHAR_RANK_BATTLE_IN_OUT_ACK, ack);
			EnterZone(s_, 1 == req.type ? MemServer.MemRankBattleZoneCode : MemServer.MemTownZoneCode, true);
		}

		// result_ 1 is a win: MemRankWinScore plus the bonus and MemRankWinHonor; a loss takes
		// MemRankLoseScore and puts the rival on the revenge list, a revenge won takes it off.
		private void OnRankResult(CServerSession s_, CNewMassage m_)
		{
			X2G_VS_CHAR_RANK_MATCH_RESULT_REQ req = Body<X2G_VS_CHAR_RANK_MATCH_RESULT_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_VS_CHAR_RANK_MATCH_RESULT_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			CServerCharacter rival = s_.MemRankRival;
			if (null == rival)
			{
				Fail(s_, PACKET.X2G_VS_CHAR_RANK_MATCH_RESULT_REQ, FAIL_PROTOCOL, "no rival matched");
				return;
			}

			X2G_VS_CHAR_RANK_MATCH_RESULT_ACK ack = New<X2G_VS_CHAR_RANK_MATCH_RESULT_ACK>();
			ack.result_ = RESULT_T.SUCCESS;
			ack.vs_ = req.result_;
			ack.hpbonus_ = req.bonus_;
			if (1 == req.result_)
			{
				c.MemRankScore += MemServer.MemRankWinScore + req.bonus_;
				c.MemRankWin++;
				c.MemRankWinning++;
				c.MemRankLosing = 0;
				int index = c.MemRevenges.FindIndex(p => p.revengepk_ == s_.MemRankRevengePk);
				if (0 != s_.MemRankRevengePk && 0 <= index)
				{
					ack.vecEraseRevenge.Add(c.MemRevenges[index]);
					c.MemRevenges.RemoveAt(index);
				}
			}
			else
			{
				c.MemRankScore = Math.Max(0, c.MemRankScore - MemServer.MemRankLoseScore);
				c.MemRankLose++;
				c.MemRankLosing++;
				c.MemRankWinning = 0;
				if (false == c.MemRevenges.Exists(p => p.revengecharnick_ == rival.MemNickName))
				{
					_stCharRankBattleRevenge revenge = new _stCharRankBattleRevenge();
					revenge.revengepk_ = (long)CGameServer.NextAchievementPk();
					revenge.revengecharnick_ = rival.MemNickName;
					revenge.revengecharlevel_ = rival.MemLevel;
					revenge.revengecharrank_ = RankOf(rival);
					c.MemRevenges.Add(revenge);
					ack.vecInsertRevenge.Add(revenge);
				}
			}
			ack.continuityscore_ = (sbyte)Math.Min(sbyte.MaxValue, c.MemRankWinning);
			ack.totalscore_ = c.MemRankScore;
			s_.MemRankRival = null;
			s_.MemRankRevengePk = 0;
			s_.Send(PACKET.X2G_VS_CHAR_RANK_MATCH_RESULT_ACK, ack);
			if (1 != req.result_)
				return;

			// A win's honor, as a new total of type 2 (the battle shows its result on this notice).
			c.MemHonor += MemServer.MemRankWinHonor;
			X2G_CH_OBJECT_REWARD_NTF reward = New<X2G_CH_OBJECT_REWARD_NTF>();
			_stObjectRewardInfo honor = new _stObjectRewardInfo();
			honor.type = 2;
			honor.value = c.MemHonor;
			reward.vecObjectReward.Add(honor);
			s_.Send(PACKET.X2G_CH_OBJECT_REWARD_NTF, reward);
		}

		// Once: honor points equal to the score; the grade is the rank, 9 at most.
		private void OnRankReward(CServerSession s_, CNewMassage m_)
		{
			Body<X2G_VS_CHAR_RANK_BATTLE_REWARD_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_VS_CHAR_RANK_BATTLE_REWARD_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			if (c.MemRankRewarded || 0 == c.MemRankWin + c.MemRankLose)
			{
				Fail(s_, PACKET.X2G_VS_CHAR_RANK_BATTLE_REWARD_REQ, c.MemRankRewarded ? FAIL_ALREADY : RESULT_T.ERR_QUEST_BAD_STATUS_FOR_REWARD, "no rank battle reward to take");
				return;
			}
			c.MemRankRewarded = true;
			int rank = RankOf(c);
			c.MemHonor += c.MemRankScore;

			X2G_VS_CHAR_RANK_BATTLE_REWARD_ACK ack = New<X2G_VS_CHAR_RANK_BATTLE_REWARD_ACK>();
			ack.result = RESULT_T.SUCCESS;
			ack.honor = (uint)c.MemRankScore;
			ack.score = (uint)c.MemRankScore;
			ack.grade = (uint)Math.Min(9, rank);
			ack.rank = (byte)Math.Min(byte.MaxValue, rank);
			s_.Send(PACKET.X2G_VS_CHAR_RANK_BATTLE_REWARD_ACK, ack);
			SendHonor(s_);
		}
		#endregion
	}
}
