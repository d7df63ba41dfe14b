// Stand-in for the game server: login, the character list, character creation and deletion, the world
// (entering, leaving, the others around) and chat.
using System;
using System.Collections.Generic;
using ObleBex;
using ServerModule;
using ServerNet.Protocol.Tcp;

namespace GameServer
{
	public partial class CServerDispatcher
	{
		#region login, characters
		// Raw: string id, string password, string client code, byte type. An empty id is a guest: it
		// gets a new account whose id comes back as the unique code for the client to keep.
		private void OnLogin(CServerSession s_, CNewMassage m_)
		{
			string id = m_ - "";
			string password = m_ - "";
			string clientcode = m_ - "";
			byte type = m_ - (byte)0;

			X2G_AC_LOGIN_ACK ack = New<X2G_AC_LOGIN_ACK>();
			CServerAccount account = string.IsNullOrEmpty(id) ? MemServer.AddAccount(MemServer.NewGuestId()) : MemServer.AddAccount(id);

			// One connection per account: an older one is told and closed.
			foreach (CServerSession other in MemServer.Sessions())
			{
				if (other == s_ || other.MemAccount != account)
					continue;
				other.Send(PACKET.B2G_AC_DISCONNECT_NTF, New<B2G_AC_DISCONNECT_NTF>());
				LeaveWorld(other);
				other.Close();
			}

			LeaveWorld(s_);
			s_.MemAccount = account;
			s_.MemCharacter = null;
			s_.MemLoadsSent = false;

			ack.result = RESULT_T.SUCCESS;
			ack.accountpk = account.MemAccountPk;
			ack.uniquecode = account.MemId;
			s_.Send(PACKET.X2G_AC_LOGIN_ACK, ack);

			X2G_AC_INIT_TIME_NTF time = New<X2G_AC_INIT_TIME_NTF>();
			DateTime now = DateTime.Now;
			time.result = RESULT_T.SUCCESS;
			time.server_time = now;
			time.day_init_time = now.Date.AddDays(1);
			time.week_init_time = now.Date.AddDays(7 - (((int)now.DayOfWeek + 6) % 7));
			s_.Send(PACKET.X2G_AC_INIT_TIME_NTF, time);
		}

		// Raw: string platform id, byte type, byte state (1 links the platform account, 0 unlinks it).
		private void OnInterlock(CServerSession s_, CNewMassage m_)
		{
			string id = m_ - "";
			byte type = m_ - (byte)0;
			byte state = m_ - (byte)0;

			if (false == s_.IsLoggedIn)
			{
				Fail(s_, PACKET.X2G_AC_INTERLOCK_REQ, FAIL_PROTOCOL, "not logged in");
				return;
			}

			X2G_AC_INTERLOCK_ACK ack = New<X2G_AC_INTERLOCK_ACK>();
			CServerAccount other = MemServer.FindAccount(id);
			if (0 == state)
			{
				if (s_.MemAccount.MemInterlockId == id)
					s_.MemAccount.MemInterlockId = string.Empty;
			}
			else if (string.IsNullOrEmpty(id) || (null != other && other != s_.MemAccount))
			{
				ack.result = RESULT_T.ERR_DUPLICATION_INTERLOCK;
				Log(s_, PACKET.X2G_AC_INTERLOCK_REQ, "platform id '" + id + "' is taken");
				s_.Send(PACKET.X2G_AC_INTERLOCK_ACK, ack);
				return;
			}
			else
			{
				s_.MemAccount.MemInterlockId = id;
			}

			ack.result = RESULT_T.SUCCESS;
			ack.account = id;
			s_.Send(PACKET.X2G_AC_INTERLOCK_ACK, ack);
		}

		private void OnLanguageChange(CServerSession s_, CNewMassage m_)
		{
			X2G_AC_LANGUAGE_CHANGE_REQ req = Body<X2G_AC_LANGUAGE_CHANGE_REQ>(s_, m_);
			if (false == s_.IsLoggedIn)
			{
				Fail(s_, PACKET.X2G_AC_LANGUAGE_CHANGE_REQ, FAIL_PROTOCOL, "not logged in");
				return;
			}

			s_.MemAccount.MemLanguage = null == req.language ? string.Empty : req.language;

			X2G_AC_LANGUAGE_CHANGE_ACK ack = New<X2G_AC_LANGUAGE_CHANGE_ACK>();
			ack.result = RESULT_T.SUCCESS;
			s_.Send(PACKET.X2G_AC_LANGUAGE_CHANGE_ACK, ack);
		}

		// A coupon of MemServer.MemCoupons is used once an account; what it gives comes as a mail.
		private void OnUseCoupon(CServerSession s_, CNewMassage m_)
		{
			X2G_WD_USE_COUPON_REQ req = Body<X2G_WD_USE_COUPON_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_WD_USE_COUPON_REQ))
				return;

			string code = null == req.cupcertify ? string.Empty : req.cupcertify;
			CServerMail reward;
			if (false == MemServer.MemCoupons.TryGetValue(code, out reward))
			{
				Fail(s_, PACKET.X2G_WD_USE_COUPON_REQ, RESULT_T.ERR_DB_NOTFIND_COUPON, "no coupon '" + code + "'");
				return;
			}
			if (s_.MemAccount.MemUsedCoupons.Contains(code))
			{
				Fail(s_, PACKET.X2G_WD_USE_COUPON_REQ, RESULT_T.ERR_DB_ALEADYUSED_COUPON, "coupon '" + code + "' used already");
				return;
			}

			s_.MemAccount.MemUsedCoupons.Add(code);
			CServerMail mail = s_.MemCharacter.AddMail(reward.MemIncludeType, reward.MemValue, reward.MemCount, reward.MemComment);

			X2G_WD_USE_COUPON_ACK ack = New<X2G_WD_USE_COUPON_ACK>();
			ack.result = RESULT_T.SUCCESS;
			s_.Send(PACKET.X2G_WD_USE_COUPON_ACK, ack);
			SendMailInserted(s_, mail);
		}

		// Raw: uint account pk. The list, then each character's inventory, then the attendance of the
		// character in slot 0, which the client chooses.
		private void OnLoadAllChar(CServerSession s_, CNewMassage m_)
		{
			uint accountpk = m_ - (uint)0;
			if (false == s_.IsLoggedIn || accountpk != s_.MemAccount.MemAccountPk)
			{
				Fail(s_, PACKET.X2G_CH_LOAD_ALL_CHAR_REQ, FAIL_PROTOCOL, s_.IsLoggedIn ? "account pk " + accountpk + " is not the one logged in" : "not logged in");
				return;
			}

			CServerCharacter chosen = s_.MemAccount.FindSlot(0);
			if (null == chosen && 0 < s_.MemAccount.MemCharacters.Count)
				chosen = s_.MemAccount.MemCharacters[0];
			ChooseCharacter(s_, chosen);

			X2G_CH_LOAD_ALL_CHAR_ACK ack = new X2G_CH_LOAD_ALL_CHAR_ACK();
			ack.Initialize();
			ack.result = RESULT_T.SUCCESS;
			foreach (CServerCharacter character in s_.MemAccount.MemCharacters)
				ack.chardata.Add(character.ToData());
			if (null != chosen)
			{
				foreach (_stCharCode job in chosen.MemJobs)
				{
					_stCharCode entry = job;
					entry.crrntwldtime = DateTime.Now.Ticks;
					ack.charcode.Add(entry);
				}
			}
			ack.crrntwldtime = DateTime.Now.Ticks;
			s_.Send(PACKET.X2G_CH_LOAD_ALL_CHAR_ACK, ack);

			SendInventories(s_);

			if (null != chosen)
				SendAttendance(s_);
		}

		private void ChooseCharacter(CServerSession s_, CServerCharacter character_)
		{
			if (s_.MemCharacter == character_)
				return;

			LeaveWorld(s_);
			s_.MemCharacter = character_;
			s_.MemLoadsSent = false;
			// A dungeon, boss room or rank battle does not outlast the session: a character taken up
			// again stands in the town.
			if (null != character_ && MemServer.MemTownZoneCode != character_.MemZoneCode)
				character_.MemZoneCode = MemServer.MemTownZoneCode;
		}

		// Every character's items, worn or not, one message each, the last marked as the end of the list.
		private void SendInventories(CServerSession s_)
		{
			List<CServerCharacter> characters = s_.MemAccount.MemCharacters;
			for (int i = 0; i < characters.Count; i++)
			{
				X2G_IT_LOAD_INVENTORY_ITEM_ACK ack = New<X2G_IT_LOAD_INVENTORY_ITEM_ACK>();
				ack.charPK = characters[i].MemCharPk;
				ack.status = (byte)(i == characters.Count - 1 ? 1 : 0);
				ack.itemdata.AddRange(CServerItem.ToDataList(characters[i].MemItems));
				s_.Send(PACKET.X2G_IT_LOAD_INVENTORY_ITEM_ACK, ack);
			}
		}

		// The first login of a day counts one more day and mails the day's box (an attendance mail).
		private void SendAttendance(CServerSession s_)
		{
			CServerCharacter c = s_.MemCharacter;
			bool today = c.MemLastAttendance.Date == DateTime.Today;
			if (false == today)
			{
				c.MemAttendanceCount++;
				c.MemLastAttendance = DateTime.Now;
				if (0 < MemServer.MemAttendanceRewards.Count)
				{
					CServerMail box = MemServer.MemAttendanceRewards[(int)((c.MemAttendanceCount - 1) % MemServer.MemAttendanceRewards.Count)];
					c.AddMail(box.MemIncludeType, box.MemValue, box.MemCount, string.Empty).MemMailType = (byte)eMAIL_TYPE.MAIL_TYPE_ATTENDANCE;
				}
			}

			X2G_CH_ATTENDANCE_ACK ack = New<X2G_CH_ATTENDANCE_ACK>();
			ack.result = RESULT_T.SUCCESS;
			ack.count = c.MemAttendanceCount;
			ack.reward = false == today;
			ack.type = (byte)ATTENDANCE_CHECK_TYPE.NEWBIE;
			s_.Send(PACKET.X2G_CH_ATTENDANCE_ACK, ack);
		}

		private RESULT_T CheckNick(string nickname_)
		{
			if (string.IsNullOrEmpty(nickname_) || nickname_.Trim() != nickname_ || MemServer.MemMaxNickLength < nickname_.Length)
				return RESULT_T.ERR_CREATE_CHAR_NICKNAME_TABOOWORD;
			// Taken: no code says so; the handler shows the same text for every failure but the taboo one.
			if (null != MemServer.FindCharacter(nickname_))
				return RESULT_T.ERR_ALEADY_SLOT;
			return RESULT_T.SUCCESS;
		}

		private void OnCheckNick(CServerSession s_, CNewMassage m_)
		{
			X2G_CH_CHECK_NICK_DUPLICATE_REQ req = Body<X2G_CH_CHECK_NICK_DUPLICATE_REQ>(s_, m_);
			X2G_CH_CHECK_NICK_DUPLICATE_ACK ack = New<X2G_CH_CHECK_NICK_DUPLICATE_ACK>();
			ack.result = CheckNick(req.nickname);
			if (RESULT_T.SUCCESS != ack.result)
				Log(s_, PACKET.X2G_CH_CHECK_NICK_DUPLICATE_REQ, "nickname '" + req.nickname + "' refused: " + ack.result);
			s_.Send(PACKET.X2G_CH_CHECK_NICK_DUPLICATE_ACK, ack);
		}

		private void OnCheckRecommender(CServerSession s_, CNewMassage m_)
		{
			X2G_CHECK_RECOMMENDER_NICK_REQ req = Body<X2G_CHECK_RECOMMENDER_NICK_REQ>(s_, m_);
			X2G_CHECK_RECOMMENDER_NICK_ACK ack = New<X2G_CHECK_RECOMMENDER_NICK_ACK>();
			ack.result = (string.IsNullOrEmpty(req.recommendernick) || null != MemServer.FindCharacter(req.recommendernick))
				? RESULT_T.SUCCESS : RESULT_T.ERR_CANT_RECOMMENDER_COUNT_REWARD;
			if (RESULT_T.SUCCESS != ack.result)
				Log(s_, PACKET.X2G_CHECK_RECOMMENDER_NICK_REQ, "no character named '" + req.recommendernick + "'");
			s_.Send(PACKET.X2G_CHECK_RECOMMENDER_NICK_ACK, ack);
		}

		// The create answer, then the account's characters again (X2G_CH_LOAD_CHAR_ACK), their
		// inventories and the attendance; the new character is the one chosen.
		private void OnCreateChar(CServerSession s_, CNewMassage m_)
		{
			X2G_CH_CREATE_CHAR_REQ req = Body<X2G_CH_CREATE_CHAR_REQ>(s_, m_);
			if (false == s_.IsLoggedIn)
			{
				Fail(s_, PACKET.X2G_CH_CREATE_CHAR_REQ, FAIL_PROTOCOL, "not logged in");
				return;
			}
			if (0 == req.charinfo.Count)
			{
				Fail(s_, PACKET.X2G_CH_CREATE_CHAR_REQ, FAIL_PROTOCOL, "no character in the request");
				return;
			}

			_stCreateCharInfo info = req.charinfo[0];
			RESULT_T result = CheckNick(info.nickname_);
			if (RESULT_T.SUCCESS == result && null != s_.MemAccount.FindSlot(info.slot_))
				result = RESULT_T.ERR_ALEADY_SLOT;
			if (RESULT_T.SUCCESS == result && 0 == info.charcode_)
				result = FAIL_NOT_FOUND;
			if (RESULT_T.SUCCESS != result)
			{
				Fail(s_, PACKET.X2G_CH_CREATE_CHAR_REQ, result, "can't make '" + info.nickname_ + "' in slot " + info.slot_);
				return;
			}

			CServerCharacter character = MemServer.AddCharacter(s_.MemAccount, info.nickname_, info.charcode_, info.slot_);
			CServerCharacter recommender = MemServer.FindCharacter(req.recommendernick);
			if (null != recommender && recommender != character)
				recommender.MemRecommendCount++;
			ChooseCharacter(s_, character);

			X2G_CH_CREATE_CHAR_ACK ack = New<X2G_CH_CREATE_CHAR_ACK>();
			ack.result = RESULT_T.SUCCESS;
			s_.Send(PACKET.X2G_CH_CREATE_CHAR_ACK, ack);

			X2G_CH_LOAD_CHAR_ACK list = New<X2G_CH_LOAD_CHAR_ACK>();
			foreach (CServerCharacter each in s_.MemAccount.MemCharacters)
				list.chardata.Add(each.ToData());
			list.crrntwldtime = DateTime.Now.Ticks;
			s_.Send(PACKET.X2G_CH_LOAD_CHAR_ACK, list);

			SendInventories(s_);
			SendAttendance(s_);
		}

		// Raw: uint charpk, or nothing for the character chosen on the session.
		private void OnDeleteChar(CServerSession s_, CNewMassage m_)
		{
			if (false == s_.IsLoggedIn)
			{
				Fail(s_, PACKET.X2G_DEL_CHAR_REQ, FAIL_PROTOCOL, "not logged in");
				return;
			}

			CServerCharacter character = s_.MemCharacter;
			if (m_.m_suboffset + 4 <= m_.m_buffer.Length)
				character = s_.MemAccount.FindCharacter(m_ - (uint)0);
			if (null == character)
			{
				Fail(s_, PACKET.X2G_DEL_CHAR_REQ, RESULT_T.ERR_DEL_CHAR_END, "no such character on the account");
				return;
			}

			if (s_.MemCharacter == character)
				ChooseCharacter(s_, null);
			s_.MemAccount.MemCharacters.Remove(character);
			foreach (CServerCharacter other in MemServer.AllCharacters())
			{
				other.MemFriends.Remove(character.MemCharPk);
				other.MemFriendRequests.Remove(character.MemCharPk);
			}

			X2G_DEL_CHAR_ACK ack = new X2G_DEL_CHAR_ACK();
			ack.Initialize();
			ack.result = RESULT_T.SUCCESS;
			s_.Send(PACKET.X2G_DEL_CHAR_ACK, ack);
		}
		#endregion

		#region world
		// Raw: byte type (0 after a character load, 1 to enter again).
		private void OnWorldEnter(CServerSession s_, CNewMassage m_)
		{
			byte type = m_ - (byte)0;
			if (false == Playing(s_, PACKET.X2G_WD_WORLD_ENTER_REQ))
				return;

			uint zone = s_.MemCharacter.MemZoneCode;
			if (0 == zone)
				zone = MemServer.MemTownZoneCode;
			EnterZone(s_, zone, false);
		}

		private void OnWorldLeave(CServerSession s_, CNewMassage m_)
		{
			Body<X2G_WD_WORLD_LEAVE_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_WD_WORLD_LEAVE_REQ))
				return;

			LeaveBossRoom(s_);
			EnterZone(s_, MemServer.MemTownZoneCode, true);
		}

		// Moves the character into zone_: the others in the zone it leaves see it go, it gets the
		// world entry with its own place and the others around, and they see it come. A move from one
		// zone to another (leave_) is announced first with X2G_WD_WORLD_LEAVE_ACK, which carries the
		// body of the world entry as the client reads it. The loads of the zone frames follow the
		// first entry after a login.
		private void EnterZone(CServerSession s_, uint zone_, bool leave_)
		{
			CServerCharacter c = s_.MemCharacter;
			if (s_.MemInWorld)
				SendLeaveObject(s_);

			if (leave_)
			{
				X2G_WD_WORLD_ENTER_ACK leave = New<X2G_WD_WORLD_ENTER_ACK>();
				leave.result = RESULT_T.SUCCESS;
				s_.Send(PACKET.X2G_WD_WORLD_LEAVE_ACK, leave);
			}

			c.MemZoneCode = zone_;
			s_.MemInWorld = true;

			X2G_WD_WORLD_ENTER_ACK ack = New<X2G_WD_WORLD_ENTER_ACK>();
			ack.result = RESULT_T.SUCCESS;
			ack.enterdata.Add(c.ToEnterData());
			s_.Send(PACKET.X2G_WD_WORLD_ENTER_ACK, ack);

			List<CServerSession> peers = ZonePeers(zone_, s_);
			X2G_WD_ALL_OBJECT_NTF all = New<X2G_WD_ALL_OBJECT_NTF>();
			foreach (CServerSession peer in peers)
				all.zonechardata.Add(peer.MemCharacter.ToZoneData());
			s_.Send(PACKET.X2G_WD_ALL_OBJECT_NTF, all);

			X2G_WD_ENTER_OBJECT_NTF enter = New<X2G_WD_ENTER_OBJECT_NTF>();
			enter.zonechardata.Add(c.ToZoneData());
			foreach (CServerSession peer in peers)
				peer.Send(PACKET.X2G_WD_ENTER_OBJECT_NTF, enter);

			if (false == s_.MemLoadsSent)
			{
				s_.MemLoadsSent = true;
				SendLoads(s_);
			}
		}

		private void SendLeaveObject(CServerSession s_)
		{
			X2G_WD_LEAVE_OBJECT_NTF ntf = New<X2G_WD_LEAVE_OBJECT_NTF>();
			ntf.leaveobject.Add(s_.MemCharacter.MemCharPk);
			foreach (CServerSession peer in ZonePeers(s_.MemCharacter.MemZoneCode, s_))
				peer.Send(PACKET.X2G_WD_LEAVE_OBJECT_NTF, ntf);
		}

		// The character leaves the world (logout, another character, the connection ends).
		public void LeaveWorld(CServerSession s_)
		{
			if (false == s_.IsPlaying || false == s_.MemInWorld)
				return;

			LeaveBossRoom(s_);
			SendLeaveObject(s_);
			s_.MemInWorld = false;
		}

		// What the zone frames load once: cards, cleared zones, quests, achievements, titles, rewards,
		// collections, the rank battle record, friends.
		private void SendLoads(CServerSession s_)
		{
			CServerCharacter c = s_.MemCharacter;

			X2G_IT_LOAD_CARD_ACK cards = New<X2G_IT_LOAD_CARD_ACK>();
			cards.result = RESULT_T.SUCCESS;
			cards.totalSendCnt = 1;
			foreach (CServerCard card in c.MemCards)
				cards.shillInven.Add(card.ToData());
			s_.Send(PACKET.X2G_IT_LOAD_CARD_ACK, cards);

			X2G_IT_LOADMYZONELIST_ACK zones = New<X2G_IT_LOADMYZONELIST_ACK>();
			foreach (KeyValuePair<uint, byte> zone in c.MemClearedZones)
				zones.zonecodelist[zone.Key] = zone.Value;
			s_.Send(PACKET.X2G_IT_LOADMYZONELIST_ACK, zones);

			SendQuestList(s_);

			X2G_AC_CHAR_ACHIEVEMENT_LOAD_ACK achievements = New<X2G_AC_CHAR_ACHIEVEMENT_LOAD_ACK>();
			foreach (CServerAchievement achievement in c.MemAchievements)
				achievements.vecAchievement.Add(achievement.ToData());
			s_.Send(PACKET.X2G_AC_CHAR_ACHIEVEMENT_LOAD_ACK, achievements);

			X2G_TL_TITLE_LIST_ACK titles = New<X2G_TL_TITLE_LIST_ACK>();
			titles.result = RESULT_T.SUCCESS;
			foreach (CServerTitle title in c.MemTitles)
				titles.lstTitle.Add(title.ToData());
			s_.Send(PACKET.X2G_TL_TITLE_LIST_ACK, titles);

			X2G_SR_SPESIAL_REWARD_LOAD_ACK special = New<X2G_SR_SPESIAL_REWARD_LOAD_ACK>();
			special.result = RESULT_T.SUCCESS;
			special.lstSpesialReward.AddRange(c.MemSpecialRewards);
			s_.Send(PACKET.X2G_SR_SPESIAL_REWARD_LOAD_ACK, special);

			X2G_EVENT_REWARD_LOAD_ACK events = New<X2G_EVENT_REWARD_LOAD_ACK>();
			events.result = RESULT_T.SUCCESS;
			events.lstEventReward.AddRange(c.MemEventRewards);
			s_.Send(PACKET.X2G_EVENT_REWARD_LOAD_ACK, events);

			// What the character holds is collected.
			foreach (CServerItem item in c.MemItems)
				if (false == c.MemItemCollection.Contains(item.MemItemCode))
					c.MemItemCollection.Add(item.MemItemCode);
			foreach (CServerCard card in c.MemCards)
				if (false == c.MemCardCollection.Contains(card.MemCode))
					c.MemCardCollection.Add(card.MemCode);

			X2G_IT_LOAD_ITEMCOLLECTION_ACK itemcollection = New<X2G_IT_LOAD_ITEMCOLLECTION_ACK>();
			itemcollection.result = RESULT_T.SUCCESS;
			foreach (ushort code in c.MemItemCollection)
				itemcollection.itemcollection.Add(new _stItemCollection { code = code });
			s_.Send(PACKET.X2G_IT_LOAD_ITEMCOLLECTION_ACK, itemcollection);

			X2G_IT_LOAD_CARDCOLLECTION_ACK cardcollection = New<X2G_IT_LOAD_CARDCOLLECTION_ACK>();
			cardcollection.result = RESULT_T.SUCCESS;
			foreach (ushort code in c.MemCardCollection)
				cardcollection.cardcollection.Add(new ServerNet.Protocol.Tcp._stCardCollection { code_ = code, maxlevel_ = 0 });
			s_.Send(PACKET.X2G_IT_LOAD_CARDCOLLECTION_ACK, cardcollection);

			X2G_VS_CHAR_RANK_BATTLE_LOAD_ACK rank = New<X2G_VS_CHAR_RANK_BATTLE_LOAD_ACK>();
			rank.result = RESULT_T.SUCCESS;
			rank.vecCharRankBattle.Add(c.ToRankData());
			s_.Send(PACKET.X2G_VS_CHAR_RANK_BATTLE_LOAD_ACK, rank);

			X2G_VS_CHAR_RANK_BATTLE_REVENGE_LOAD_ACK revenge = New<X2G_VS_CHAR_RANK_BATTLE_REVENGE_LOAD_ACK>();
			revenge.result = RESULT_T.SUCCESS;
			revenge.vecCharRankBattleRevenge.AddRange(c.MemRevenges);
			s_.Send(PACKET.X2G_VS_CHAR_RANK_BATTLE_REVENGE_LOAD_ACK, revenge);

			SendFriendList(s_);
			SendMailLoad(s_);

			SendBonusCard(s_);
			if (0 < MemServer.MemBillingEvents.Count)
			{
				X2G_EVENT_STATE_NOTIFY billing = New<X2G_EVENT_STATE_NOTIFY>();
				billing.EventType = new List<eEVENT_TYPE>(MemServer.MemBillingEvents);
				s_.Send(PACKET.X2G_EVENT_STATE_NOTIFY, billing);
			}
		}

		// Raw-less: byte code, the job to add. It costs MemAddJobCash.
		private void OnAddJob(CServerSession s_, CNewMassage m_)
		{
			X2G_WD_ADD_MYCHAR_REQ req = Body<X2G_WD_ADD_MYCHAR_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_WD_ADD_MYCHAR_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			RESULT_T result = RESULT_T.SUCCESS;
			if (0 == req.code)
				result = FAIL_NOT_FOUND;
			else if (c.HasJob(req.code))
				result = RESULT_T.ERR_ALEADY_SLOT;
			else if (c.MemCash < MemServer.MemAddJobCash)
				result = RESULT_T.ERR_NEED_CASH;
			if (RESULT_T.SUCCESS != result)
			{
				Fail(s_, PACKET.X2G_WD_ADD_MYCHAR_REQ, result, "can't add job " + req.code);
				return;
			}

			c.MemCash -= MemServer.MemAddJobCash;
			c.AddJob(req.code);

			X2G_WD_ADD_MYCHAR_ACK ack = New<X2G_WD_ADD_MYCHAR_ACK>();
			ack.result = RESULT_T.SUCCESS;
			ack.crrtcash = c.MemCash;
			s_.Send(PACKET.X2G_WD_ADD_MYCHAR_ACK, ack);
		}

		private void OnChangeJob(CServerSession s_, CNewMassage m_)
		{
			X2G_WD_CHANGEMYCHAR_REQ req = Body<X2G_WD_CHANGEMYCHAR_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_WD_CHANGEMYCHAR_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			if (false == c.HasJob(req.charcode))
			{
				Fail(s_, PACKET.X2G_WD_CHANGEMYCHAR_REQ, FAIL_NOT_FOUND, "job " + req.charcode + " is not owned");
				return;
			}

			c.MemCharCode = req.charcode;

			X2G_WD_CHANGEMYCHAR_ACK ack = New<X2G_WD_CHANGEMYCHAR_ACK>();
			ack.result = RESULT_T.SUCCESS;
			ack.charcode = req.charcode;
			s_.Send(PACKET.X2G_WD_CHANGEMYCHAR_ACK, ack);

			X2G_WD_CHANGEMYCHAR_NTF ntf = New<X2G_WD_CHANGEMYCHAR_NTF>();
			ntf.charpk = c.MemCharPk;
			ntf.charcode = req.charcode;
			foreach (CServerSession peer in ZonePeers(c.MemZoneCode, s_))
				peer.Send(PACKET.X2G_WD_CHANGEMYCHAR_NTF, ntf);
		}

		// The job's chosen skills: slots 1 and 2 the main skills, 3 and 4 the support skills, each
		// a 1-based place in the job's list of four.
		private void OnChangeJobSlot(CServerSession s_, CNewMassage m_)
		{
			X2G_WD_CHANGEMYCHARSLOT_REQ req = Body<X2G_WD_CHANGEMYCHARSLOT_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_WD_CHANGEMYCHARSLOT_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			int index = c.MemJobs.FindIndex(p => p.code == req.charcode);
			byte[] slots = { req.charskillslot1, req.charskillslot2, req.charskillslot3, req.charskillslot4 };
			if (0 > index || Array.Exists(slots, p => p < 1 || p > 4) || slots[0] == slots[1] || slots[2] == slots[3])
			{
				Fail(s_, PACKET.X2G_WD_CHANGEMYCHARSLOT_REQ, FAIL_NOT_FOUND, "job " + req.charcode + " or its slots are not valid");
				return;
			}

			_stCharCode job = c.MemJobs[index];
			job.skillslot1 = slots[0];
			job.skillslot2 = slots[1];
			job.skillslot3 = slots[2];
			job.skillslot4 = slots[3];
			c.MemJobs[index] = job;

			X2G_WD_CHANGEMYCHARSLOT_ACK ack = New<X2G_WD_CHANGEMYCHARSLOT_ACK>();
			ack.result = RESULT_T.SUCCESS;
			s_.Send(PACKET.X2G_WD_CHANGEMYCHARSLOT_ACK, ack);
		}

		private void OnTutorialEnd(CServerSession s_, CNewMassage m_)
		{
			X2G_TUTORIALEND_REQ req = Body<X2G_TUTORIALEND_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_TUTORIALEND_REQ))
				return;

			s_.MemCharacter.MemTutorial = req.state_;

			X2G_TUTORIALEND_ACK ack = New<X2G_TUTORIALEND_ACK>();
			ack.result_ = RESULT_T.SUCCESS;
			ack.charPk_ = s_.MemCharacter.MemCharPk;
			ack.state_ = req.state_;
			s_.Send(PACKET.X2G_TUTORIALEND_ACK, ack);
		}

		private void OnReview(CServerSession s_, CNewMassage m_)
		{
			X2G_REVIEW_UPDATE_REQ req = Body<X2G_REVIEW_UPDATE_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_REVIEW_UPDATE_REQ))
				return;

			s_.MemCharacter.MemReview = req.review;

			X2G_REVIEW_UPDATE_ACK ack = New<X2G_REVIEW_UPDATE_ACK>();
			ack.result = RESULT_T.SUCCESS;
			ack.review = req.review;
			s_.Send(PACKET.X2G_REVIEW_UPDATE_ACK, ack);
		}

		private void OnUserLevel(CServerSession s_, CNewMassage m_)
		{
			X2G_UR_USER_LEVEL_REQ req = Body<X2G_UR_USER_LEVEL_REQ>(s_, m_);
			CServerCharacter other = MemServer.FindCharacter(req.nick);
			if (null == other)
			{
				Fail(s_, PACKET.X2G_UR_USER_LEVEL_REQ, FAIL_NOT_FOUND, "no character named '" + req.nick + "'");
				return;
			}

			X2G_UR_USER_LEVEL_ACK ack = New<X2G_UR_USER_LEVEL_ACK>();
			ack.result = RESULT_T.SUCCESS;
			ack.level = other.MemLevel;
			ack.nickname = other.MemNickName;
			s_.Send(PACKET.X2G_UR_USER_LEVEL_ACK, ack);
		}
		#endregion

		#region chat
		// Normal chat goes to the sender and the others in its zone, every other kind to everyone
		// online; the sender also gets its X2G_BD_CHAT_ACK.
		private void OnChat(CServerSession s_, CNewMassage m_)
		{
			X2G_BD_CHAT_REQ req = Body<X2G_BD_CHAT_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_BD_CHAT_REQ))
				return;
			if (string.IsNullOrEmpty(req.chatmsg))
			{
				Fail(s_, PACKET.X2G_BD_CHAT_REQ, FAIL_NOT_FOUND, "empty message");
				return;
			}

			X2G_BD_CHAT_ACK ack = New<X2G_BD_CHAT_ACK>();
			ack.result = RESULT_T.SUCCESS;
			s_.Send(PACKET.X2G_BD_CHAT_ACK, ack);

			_stChattingData line = new _stChattingData();
			line.fromid_ = s_.MemCharacter.MemCharPk;
			line.fromnick_ = s_.MemCharacter.MemNickName;
			line.type_ = req.type;
			line.chatmsg_ = req.chatmsg;

			X2G_BD_CHAT_NTF ntf = New<X2G_BD_CHAT_NTF>();
			ntf.chatdata.Add(line);

			List<CServerSession> to = new List<CServerSession>();
			to.Add(s_);
			if ((byte)CHAT_TYPE.eChat_Type_Normal == req.type)
			{
				to.AddRange(ZonePeers(s_.MemCharacter.MemZoneCode, s_));
			}
			else
			{
				foreach (CServerSession session in MemServer.Sessions())
				{
					if (session != s_ && session.IsPlaying)
						to.Add(session);
				}
			}
			foreach (CServerSession session in to)
				session.Send(PACKET.X2G_BD_CHAT_NTF, ntf);
		}
		#endregion

		#region cheats
		// check: USER_MONEY_TYPE (1 money, 2 honor points, 3 cash); values is the new amount.
		private void OnCheatMoney(CServerSession s_, CNewMassage m_)
		{
			X2G_CT_MONEY_REQ req = Body<X2G_CT_MONEY_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_CT_MONEY_REQ))
				return;

			// check is the cheat window's row (CGUICheatkey.ServerDataGroup1): 1 cash, 2 gold, 3 honor,
			// 4 satiation, 5 battle keys.
			CServerCharacter c = s_.MemCharacter;
			int value = (int)Math.Min(req.values, (ulong)int.MaxValue);
			switch (req.check)
			{
				case 1: c.MemCash = value; break;
				case 2: c.MemMoney = value; break;
				case 3: c.MemHonor = value; break;
				case 4: c.MemSatiation = (ushort)Math.Min(value, ushort.MaxValue); break;
				case 5: c.MemBattlePower = (ushort)Math.Min(value, ushort.MaxValue); break;
				default:
					Fail(s_, PACKET.X2G_CT_MONEY_REQ, RESULT_T.ERR_CT_NOT_CODE, "money kind " + req.check);
					return;
			}

			X2G_CT_MONEY_ACK ack = New<X2G_CT_MONEY_ACK>();
			ack.result_ = RESULT_T.SUCCESS;
			ack.aftervalues = (ulong)value;
			s_.Send(PACKET.X2G_CT_MONEY_ACK, ack);
		}

		private void OnCheatItem(CServerSession s_, CNewMassage m_)
		{
			X2G_CT_ITEM_REQ req = Body<X2G_CT_ITEM_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_CT_ITEM_REQ))
				return;
			if (0 == req.code)
			{
				Fail(s_, PACKET.X2G_CT_ITEM_REQ, RESULT_T.ERR_CT_NOT_CODE, "item code 0");
				return;
			}
			if (s_.MemCharacter.IsInventoryFull)
			{
				Fail(s_, PACKET.X2G_CT_ITEM_REQ, RESULT_T.ERR_FULL_INVENTORY, "inventory full");
				return;
			}

			CServerItem item = s_.MemCharacter.AddItem(req.code);
			item.MemEnchant = req.enchantvalue;
			item.MemOptionCodes[0] = req.op1;
			item.MemOptionCodes[1] = req.op2;
			item.MemOptionCodes[2] = req.op3;

			X2G_CT_ITEM_ACK ack = New<X2G_CT_ITEM_ACK>();
			ack.result_ = RESULT_T.SUCCESS;
			ack.data.Add(item.ToData());
			s_.Send(PACKET.X2G_CT_ITEM_ACK, ack);
		}

		private void OnCheatCard(CServerSession s_, CNewMassage m_)
		{
			X2G_CT_MERCENARY_REQ req = Body<X2G_CT_MERCENARY_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_CT_MERCENARY_REQ))
				return;
			if (0 == req.code)
			{
				Fail(s_, PACKET.X2G_CT_MERCENARY_REQ, RESULT_T.ERR_CT_NOT_CODE, "card code 0");
				return;
			}

			CServerCard card = s_.MemCharacter.AddCard(req.code, Math.Max((byte)1, req.level), req.enchantvalue);

			X2G_CT_MERCENARY_ACK ack = New<X2G_CT_MERCENARY_ACK>();
			ack.result_ = RESULT_T.SUCCESS;
			ack.level = card.MemLevel;
			ack.data.Add(card.ToData());
			s_.Send(PACKET.X2G_CT_MERCENARY_ACK, ack);
		}

		// No reply code: the mail is put in the mailbox and announced with MS2_ML_MAILBOX_INSERT_ACK.
		private void OnCheatMail(CServerSession s_, CNewMassage m_)
		{
			X2G_CT_MAILBOX_REQ req = Body<X2G_CT_MAILBOX_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_CT_MAILBOX_REQ))
				return;

			CServerMail mail = s_.MemCharacter.AddMail(req.type, req.value, Math.Max((byte)1, req.count), req.comment);
			mail.MemDetailText = null == req.detailText ? string.Empty : req.detailText;
			mail.MemGrade = req.grade;
			SendMailInserted(s_, mail);
		}
		#endregion
	}
}
