// Stand-in for the game server: the one class that reads each request by its PACKET code and answers
// it with the ACK or NTF the client's handler waits for, computed from the request and the account.
// A request it can't answer gets its ACK with a failing result (never silence), and the log says why.
using System;
using System.Collections.Generic;
using System.Reflection;
using ObleBex;
using ServerModule;
using ServerNet.Protocol.Tcp;

namespace GameServer
{
	public partial class CServerDispatcher
	{
		// The failure sent when a request comes out of order (not logged in, no character chosen) or
		// can't be read: the client's code for a request it and the server don't agree on.
		public const RESULT_T FAIL_PROTOCOL = RESULT_T.ERR_BALANCE_PROTOCOL_CRC_DISCORDANCE;
		// The failure for a nickname, character or code the server does not know.
		public const RESULT_T FAIL_NOT_FOUND = RESULT_T.ERR_CT_NOT_CODE;

		private CGameServer MemServer;

		public CServerDispatcher(CGameServer server_)
		{
			MemServer = server_;
		}

		public void Dispatch(CServerSession session_, CNewMassage message_)
		{
			PACKET packet = message_.MemPacket;
			try
			{
				if (false == Handle(session_, message_, packet))
					Fail(session_, packet, FAIL_PROTOCOL, "no answer for this request");
				SendCollectionInserts(session_);
			}
			catch (Exception e)
			{
				Fail(session_, packet, FAIL_PROTOCOL, "could not answer: " + e.GetType().Name + ": " + e.Message);
			}
		}

		// False when the request is not one the stand-in answers.
		private bool Handle(CServerSession s_, CNewMassage m_, PACKET packet_)
		{
			switch (packet_)
			{
				// account, characters, world
				case PACKET.X2G_SERVER_HEARTBEAT_REQ: s_.MemHeartbeats++; return true;
				case PACKET.X2G_AC_LOGIN_REQ: OnLogin(s_, m_); return true;
				case PACKET.X2G_AC_INTERLOCK_REQ: OnInterlock(s_, m_); return true;
				case PACKET.X2G_AC_LANGUAGE_CHANGE_REQ: OnLanguageChange(s_, m_); return true;
				case PACKET.X2G_WD_USE_COUPON_REQ: OnUseCoupon(s_, m_); return true;
				case PACKET.X2G_CH_LOAD_ALL_CHAR_REQ: OnLoadAllChar(s_, m_); return true;
				case PACKET.X2G_CH_CHECK_NICK_DUPLICATE_REQ: OnCheckNick(s_, m_); return true;
				case PACKET.X2G_CHECK_RECOMMENDER_NICK_REQ: OnCheckRecommender(s_, m_); return true;
				case PACKET.X2G_CH_CREATE_CHAR_REQ: OnCreateChar(s_, m_); return true;
				case PACKET.X2G_DEL_CHAR_REQ: OnDeleteChar(s_, m_); return true;
				case PACKET.X2G_WD_WORLD_ENTER_REQ: OnWorldEnter(s_, m_); return true;
				case PACKET.X2G_WD_WORLD_LEAVE_REQ: OnWorldLeave(s_, m_); return true;
				case PACKET.X2G_WD_ADD_MYCHAR_REQ: OnAddJob(s_, m_); return true;
				case PACKET.X2G_WD_CHANGEMYCHAR_REQ: OnChangeJob(s_, m_); return true;
				case PACKET.X2G_TUTORIALEND_REQ: OnTutorialEnd(s_, m_); return true;
				case PACKET.X2G_REVIEW_UPDATE_REQ: OnReview(s_, m_); return true;
				case PACKET.X2G_UR_USER_LEVEL_REQ: OnUserLevel(s_, m_); return true;
				case PACKET.X2G_BD_CHAT_REQ: OnChat(s_, m_); return true;
				case PACKET.X2G_CT_MONEY_REQ: OnCheatMoney(s_, m_); return true;
				case PACKET.X2G_CT_ITEM_REQ: OnCheatItem(s_, m_); return true;
				case PACKET.X2G_CT_MERCENARY_REQ: OnCheatCard(s_, m_); return true;
				case PACKET.X2G_CT_MAILBOX_REQ: OnCheatMail(s_, m_); return true;

				// items, cards, shop, exchange
				case PACKET.X2G_IT_BUY_ITEMORCARD_REQ: OnBuy(s_, m_); return true;
				case PACKET.X2G_IT_SELL_ITEM_REQ: OnSell(s_, m_); return true;
				case PACKET.X2G_IT_EQUIP_UPDATE_REQ: OnEquip(s_, m_); return true;
				case PACKET.X2G_IT_ENCHANT_COST_REQ: OnEnchantCost(s_, m_); return true;
				case PACKET.X2G_IT_ENCHANT_TRY_REQ: OnEnchant(s_, m_); return true;
				case PACKET.X2G_IT_REPAIR_REQ: OnRepair(s_, m_); return true;
				case PACKET.X2G_IT_DECOMPOSITION_TRY_REQ: OnDecomposeItem(s_, m_); return true;
				case PACKET.X2G_IT_OPTIONRESET_REQ: OnOptionReset(s_, m_); return true;
				case PACKET.X2G_IT_OPTIONUPGRADE_REQ: OnOptionUpgrade(s_, m_); return true;
				case PACKET.X2G_IT_GACHA_TRY_REQ: OnItemGacha(s_, m_); return true;
				case PACKET.X2G_CARD_GACHA_TRY_REQ: OnCardGacha(s_, m_); return true;
				case PACKET.X2G_IT_CARD_EQUIP_UPDATE_REQ: OnCardSlot(s_, m_); return true;
				case PACKET.X2G_CARD_ENCHANT_TRY_REQ: OnCardEnchant(s_, m_); return true;
				case PACKET.X2G_CARD_COMBINATION_TRY_REQ: OnCardCombine(s_, m_); return true;
				case PACKET.X2G_CARD_DECOMPOSITION_TRY_REQ: OnCardDecompose(s_, m_); return true;
				case PACKET.X2G_CARD_USE_SOULSTONE_EXP_UP_REQ: OnSoulStone(s_, m_); return true;
				case PACKET.X2G_WD_OVERLIMIT_CARD_REQ: OnCardOverLimit(s_, m_); return true;
				case PACKET.X2G_IT_REVIVALCARD_REQ: OnRevival(s_, m_); return true;
				case PACKET.X2G_IT_EXCHANGE_MY_SALE_LIST_REQ: OnExchangeMyList(s_, m_); return true;
				case PACKET.X2G_IT_EXCHANGE_ITEM_SEARCH_REQ: OnExchangeSearch(s_, m_); return true;
				case PACKET.X2G_IT_EXCHANGE_HIGH_LOW_PRICE_REQ: OnExchangePrice(s_, m_); return true;
				case PACKET.X2G_IT_EXCHANGE_SALE_REGISTRATION_REQ: OnExchangeRegister(s_, m_); return true;
				case PACKET.X2G_IT_EXCHANGE_BUY_ITEM_REQ: OnExchangeBuy(s_, m_); return true;
				case PACKET.X2G_IT_EXCHANGE_SALE_CANCEL_REQ: OnExchangeCancel(s_, m_); return true;
				case PACKET.X2G_IT_EXCHANGE_RECEIPT_ITEM_REQ: OnExchangeReceipt(s_, m_); return true;
				case PACKET.X2G_IT_EXCHANGE_KNOW_CHECK_REQ: OnExchangeKnow(s_, m_); return true;

				// mail, friends, requests
				case PACKET.MS2_ML_MAILBOX_LIST_REQ: OnMailList(s_, m_); return true;
				case PACKET.MS2_ML_MAILBOX_VIEW_CHECK_REQ: OnMailViewed(s_, m_); return true;
				case PACKET.X2G_NEW_MAILBOX_RECEIPT_REQ: OnMailReceive(s_, m_); return true;
				case PACKET.MS2_ML_MAILBOX_INSERT_HONORPOINT_REQ: OnHonorGift(s_, m_); return true;
				case PACKET.MS2_FR_FRIEND_NICK_CHECK_REQ: OnFriendSearch(s_, m_); return true;
				case PACKET.MS2_FR_FRIEND_REQUEST_INSERT_REQ: OnFriendAsk(s_, m_); return true;
				case PACKET.MS2_FR_FRIEND_REQUEST_ACCEPT_REQ: OnFriendAccept(s_, m_); return true;
				case PACKET.MS2_FR_FRIEND_REQUEST_DELETE_REQ: OnFriendRefuse(s_, m_); return true;
				case PACKET.MS2_FR_FRIEND_DELETE_REQ: OnFriendDelete(s_, m_); return true;
				case PACKET.MS2_FR_FRIEND_RECOMMEND_LIST_REQ: OnFriendRecommend(s_, m_); return true;
				case PACKET.MS2_FR_FRIEND_VIEW_CHECK_REQ: OnFriendViewed(s_, m_); return true;
				case PACKET.MS2_FR_CONNECTING_FRIEND_REQ: OnFriendsOnline(s_, m_); return true;
				case PACKET.MS2_FR_FRIEND_WHISPER_REQ: OnWhisper(s_, m_); return true;
				case PACKET.X2G_UR_USER_INFORMATION_REQ: OnUserInformation(s_, m_); return true;
				case PACKET.MS2_IT_SET_RENT_REQ: OnFriendRent(s_, m_); return true;
				case PACKET.X2G_FR_NPC_RENT_REQ: OnNpcRent(s_, m_); return true;
				case PACKET.X2G_FR_MERCENARY_REQ: OnFriendCards(s_, m_); return true;
				case PACKET.X2G_FR_BATTLE_PREPARE_REQ: OnFriendPrepare(s_, m_); return true;
				case PACKET.X2G_RECOMMENDER_TAB_REQ: OnRecommenderTab(s_, m_); return true;
				case PACKET.X2G_RECOMMENDER_REWARD_REQ: OnRecommenderReward(s_, m_); return true;
				case PACKET.X2G_REQUEST_COMPLETE_COUNT_REQ: OnRequestCompleteCount(s_, m_); return true;
				case PACKET.MS2_RE_HIDDEN_REQUEST_INSERT_REQ: OnHiddenRequestInsert(s_, m_); return true;
				case PACKET.MS2_RE_USER_REQUEST_REFRESH_REQ: OnRequestRefresh(s_, m_); return true;
				case PACKET.MS2_RE_MIX_REQUEST_REFRESH_REQ: OnMixRequestRefresh(s_, m_); return true;
				case PACKET.MS2_RE_NORMAL_REQUEST_CALL_REQ: OnNormalRequestCall(s_, m_); return true;
				case PACKET.MS2_RE_HIDDEN_REQUEST_CALL_REQ: OnHiddenRequestCall(s_, m_); return true;
				case PACKET.MS2_RE_REQUEST_REWARD_REQ: OnRequestReward(s_, m_); return true;

				// quests, achievements, titles, events
				case PACKET.X2G_QT_CHAR_QUEST_INSERT_REQ: OnQuestAccept(s_, m_); return true;
				case PACKET.X2G_QT_CHAR_QUEST_REWARD_REQ: OnQuestReward(s_, m_); return true;
				case PACKET.X2G_AC_CHAR_ACHIEVEMENT_REWARD_REQ: OnAchievementReward(s_, m_); return true;
				case PACKET.X2G_TL_TITLE_COMPENSATE_REQ: OnTitleReward(s_, m_); return true;
				case PACKET.X2G_TL_TITLE_EQUIP_REQ: OnTitleEquip(s_, m_); return true;
				case PACKET.X2G_ET_EVENT_LIST_REQ: OnEventList(s_, m_); return true;
				case PACKET.X2G_EVENT_REWARD_COMPENSATE_REQ: OnEventReward(s_, m_); return true;
				case PACKET.X2G_SR_SPESIAL_REWARD_COMPENSATE_REQ: OnSpecialReward(s_, m_); return true;

				// dungeons, world boss, rank battle
				case PACKET.X2G_WD_CREATEDUNGEON_REQ: OnCreateDungeon(s_, m_); return true;
				case PACKET.X2G_WD_INFINITY_CREATEDUNGEON_REQ: OnCreateTower(s_, m_); return true;
				case PACKET.X2G_BT_REWARD_REQ: OnBattleReward(s_, m_); return true;
				case PACKET.X2G_WD_DUNGEONOUT_REQ: OnDungeonOut(s_, m_); return true;
				case PACKET.X2G_BT_SWEEP_REQ: OnSweep(s_, m_); return true;
				case PACKET.X2G_CHAR_DUNGEON_DEATH_REQ: OnDungeonDeath(s_, m_); return true;
				case PACKET.X2G_WD_BATTLEOPTION_REQ: OnBattleOption(s_, m_); return true;
				case PACKET.X2G_WD_RANDOMBUFFINFO_REQ: OnRandomBuff(s_, m_); return true;
				case PACKET.MS2_BOSSROOMLIST_INFO_REQ: OnBossList(s_, m_); return true;
				case PACKET.MS2_CREATE_BOSS_ROOM_REQ: OnBossCreate(s_, m_); return true;
				case PACKET.MS2_CHK_ISMYBOSSROOM_REQ: OnBossIsMine(s_, m_); return true;
				case PACKET.MS2_CHK_BOSSROOM_REQ: OnBossCheck(s_, m_); return true;
				case PACKET.MS2_ENTER_BOSSROOM_REQ: OnBossEnter(s_, m_); return true;
				case PACKET.MS2_ATTACK_BOSS_ROOM_REQ: OnBossAttack(s_, m_); return true;
				case PACKET.MS2_BOSSROOM_DAMAGEINFO_REQ: OnBossDamage(s_, m_); return true;
				case PACKET.MS2_FINISH_BOSS_ROOM_REQ: OnBossFinish(s_, m_); return true;
				case PACKET.MS2_OUT_BOSSROOM_REQ: OnBossOut(s_, m_); return true;
				case PACKET.MS2_BOSS_ROOM_REWARD_REQ: OnBossReward(s_, m_); return true;
				case PACKET.X2G_VS_CHAR_RANK_BATTLE_CHECK_IN_REQ: OnRankCheckIn(s_, m_); return true;
				case PACKET.X2G_VS_CHAR_RANK_MATCH_REQ: OnRankMatch(s_, m_); return true;
				case PACKET.X2G_VS_CHAR_RANK_BATTLE_IN_OUT_REQ: OnRankInOut(s_, m_); return true;
				case PACKET.X2G_VS_CHAR_RANK_MATCH_RESULT_REQ: OnRankResult(s_, m_); return true;
				case PACKET.X2G_VS_CHAR_RANK_BATTLE_REWARD_REQ: OnRankReward(s_, m_); return true;
			}
			return false;
		}

		#region helpers
		// The request's struct. Its body tells how the client writes now, which the replies follow.
		private T Body<T>(CServerSession s_, CNewMassage m_)
		{
			if (10 < m_.m_buffer.Length)
				s_.MemProtocol = ('{' == m_.m_buffer[10]) ? NetMessageProtocol.tcp_over_json : NetMessageProtocol.protobuf;
			return m_.GetData<T>();
		}

		private static T New<T>() where T : IProtocol, new()
		{
			T data = new T();
			data.Initialize();
			return data;
		}

		// True when a character plays on the session; else the request is answered with a failure.
		private bool Playing(CServerSession s_, PACKET packet_)
		{
			if (s_.IsPlaying)
				return true;

			Fail(s_, packet_, FAIL_PROTOCOL, s_.IsLoggedIn ? "no character chosen" : "not logged in");
			return false;
		}

		private void Log(CServerSession s_, PACKET packet_, string text_)
		{
			string who = s_.IsPlaying ? s_.MemCharacter.MemNickName : (s_.IsLoggedIn ? s_.MemAccount.MemId : "-");
			MemServer.Log(who + " " + RequestName(packet_) + ": " + text_);
		}

		// A few codes have two names (X2G_IT_ITEM_COMBINE_REQ is also X2G_WD_SET_TRIGGER_COMPLETE_NTF);
		// a request is named by its request name.
		private static string RequestName(PACKET packet_)
		{
			string found = packet_.ToString();
			foreach (string name in Enum.GetNames(typeof(PACKET)))
			{
				if (name.EndsWith("_REQ") && packet_ == (PACKET)Enum.Parse(typeof(PACKET), name))
					return name;
			}
			return found;
		}

		// Answers packet_ with its ACK carrying result_: the ACK's struct when the protocol declares
		// one (its result field set, the rest as Initialize leaves it), else the ACK code with the
		// result as a ushort. A request without an ACK code is only logged.
		public void Fail(CServerSession s_, PACKET packet_, RESULT_T result_, string why_)
		{
			Log(s_, packet_, why_ + " -> " + result_);

			string name = RequestName(packet_);
			if (false == name.EndsWith("_REQ"))
				return;

			string ackName;
			if (false == MemReplyNames.TryGetValue(name, out ackName))
				ackName = name.Substring(0, name.Length - 4) + "_ACK";
			if (false == Enum.IsDefined(typeof(PACKET), ackName))
			{
				Log(s_, packet_, "has no reply code; nothing sent");
				return;
			}
			PACKET ack = (PACKET)Enum.Parse(typeof(PACKET), ackName);

			string bodyName;
			Type type = FindProtocolType(MemBorrowedBodies.TryGetValue(ackName, out bodyName) ? bodyName : ackName);
			if (null == type)
			{
				s_.SendRaw(CServerSession.Raw(ack) + (ushort)result_);
				return;
			}

			object data = Activator.CreateInstance(type);
			IProtocol protocol = data as IProtocol;
			if (null != protocol)
				protocol.Initialize();
			foreach (FieldInfo field in type.GetFields())
			{
				if (typeof(RESULT_T) == field.FieldType)
				{
					field.SetValue(data, result_);
					break;
				}
			}

			MethodInfo send = typeof(CServerSession).GetMethod("Send").MakeGenericMethod(type);
			send.Invoke(s_, new object[] { ack, data });
		}

		// Requests whose reply the client reads under another name than the request's.
		private static readonly Dictionary<string, string> MemReplyNames = new Dictionary<string, string>
		{
			{ "MS2_RE_REQUEST_REWARD_REQ", "X2G_RE_REQUEST_REWARD_ACK" },
		};

		// Replies that carry another reply's body: the world leave is read as a world entry, and the
		// exchange replies without a struct of their own carry the exchange list.
		private static readonly Dictionary<string, string> MemBorrowedBodies = new Dictionary<string, string>
		{
			{ "X2G_WD_WORLD_LEAVE_ACK", "X2G_WD_WORLD_ENTER_ACK" },
			{ "X2G_IT_EXCHANGE_ITEM_SEARCH_ACK", "X2G_IT_EXCHANGE_MY_SALE_LIST_ACK" },
			{ "X2G_IT_EXCHANGE_HIGH_LOW_PRICE_ACK", "X2G_IT_EXCHANGE_MY_SALE_LIST_ACK" },
			{ "X2G_IT_EXCHANGE_SALE_REGISTRATION_ACK", "X2G_IT_EXCHANGE_MY_SALE_LIST_ACK" },
			{ "X2G_IT_EXCHANGE_BUY_ITEM_ACK", "X2G_IT_EXCHANGE_MY_SALE_LIST_ACK" },
			{ "X2G_IT_EXCHANGE_SALE_CANCEL_ACK", "X2G_IT_EXCHANGE_MY_SALE_LIST_ACK" },
			{ "X2G_IT_EXCHANGE_RECEIPT_ITEM_ACK", "X2G_IT_EXCHANGE_MY_SALE_LIST_ACK" },
			{ "X2G_IT_EXCHANGE_KNOW_CHECK_ACK", "X2G_IT_EXCHANGE_MY_SALE_LIST_ACK" },
		};

		private static Dictionary<string, Type> MemProtocolTypes;

		private static Type FindProtocolType(string name_)
		{
			if (null == MemProtocolTypes)
			{
				Dictionary<string, Type> types = new Dictionary<string, Type>();
				foreach (Type type in typeof(PACKET).Assembly.GetTypes())
				{
					if (type.IsValueType || type.IsClass)
					{
						if (false == types.ContainsKey(type.Name) || "ServerNet.Protocol.Tcp" == type.Namespace)
							types[type.Name] = type;
					}
				}
				MemProtocolTypes = types;
			}

			Type found;
			return MemProtocolTypes.TryGetValue(name_, out found) ? found : null;
		}

		// Sessions whose character stands in zone_ and sees the others there, but for except_.
		private List<CServerSession> ZonePeers(uint zone_, CServerSession except_)
		{
			List<CServerSession> list = new List<CServerSession>();
			if (zone_ != MemServer.MemTownZoneCode && false == MemServer.MemFieldZoneCodes.Contains(zone_))
				return list;

			foreach (CServerSession session in MemServer.Sessions())
			{
				if (session == except_ || false == session.IsPlaying || false == session.MemInWorld)
					continue;
				if (session.MemCharacter.MemZoneCode == zone_)
					list.Add(session);
			}
			return list;
		}

		private void SendMoney(CServerSession s_)
		{
			X2G_CH_MONEY_NTF ntf = new X2G_CH_MONEY_NTF();
			ntf.Initialize();
			ntf.money = s_.MemCharacter.MemMoney;
			s_.Send(PACKET.X2G_CH_MONEY_NTF, ntf);
		}

		private void SendCash(CServerSession s_)
		{
			X2G_CH_CASH_NTF ntf = New<X2G_CH_CASH_NTF>();
			ntf.cash = s_.MemCharacter.MemCash;
			s_.Send(PACKET.X2G_CH_CASH_NTF, ntf);
		}

		private void SendHonor(CServerSession s_)
		{
			X2G_CH_HONORPOINT_NTF ntf = New<X2G_CH_HONORPOINT_NTF>();
			ntf.honorpoint = s_.MemCharacter.MemHonor;
			s_.Send(PACKET.X2G_CH_HONORPOINT_NTF, ntf);
		}

		private void SendInsertItems(CServerSession s_, List<CServerItem> items_)
		{
			if (0 == items_.Count)
				return;
			X2G_IT_INSERT_ITEM_NTF ntf = new X2G_IT_INSERT_ITEM_NTF();
			ntf.Initialize();
			ntf.insertList.AddRange(CServerItem.ToDataList(items_));
			s_.Send(PACKET.X2G_IT_INSERT_ITEM_NTF, ntf);
		}

		private void SendInsertCards(CServerSession s_, List<CServerCard> cards_)
		{
			if (0 == cards_.Count)
				return;
			X2G_IT_INSERT_MERCENARY_NTF ntf = New<X2G_IT_INSERT_MERCENARY_NTF>();
			foreach (CServerCard card in cards_)
				ntf.insertList.Add(card.ToData());
			s_.Send(PACKET.X2G_IT_INSERT_MERCENARY_NTF, ntf);
		}
		#endregion
	}
}
