// Stand-in for the game server: mail, friends, whispers, renting a friend's soldier, recommenders and
// friend requests. The messenger replies the protocol declares no struct for go raw (ushort result,
// then the values listed at each one).
using System;
using System.Collections.Generic;
using ObleBex;
using ServerModule;
using ServerNet.Protocol.Tcp;

namespace GameServer
{
	public partial class CServerDispatcher
	{
		// The failure for something that can be had once and was had already.
		public const RESULT_T FAIL_ALREADY = RESULT_T.ERR_ALREADY_RECEIPT_RECOMMENDER_COUNT_REWARD;

		#region mail
		private void SendMailInserted(CServerSession s_, CServerMail mail_)
		{
			if (null == s_)
				return;
			MS2_ML_MAILBOX_INSERT_ACK ack = New<MS2_ML_MAILBOX_INSERT_ACK>();
			ack.result_ = RESULT_T.SUCCESS;
			// Its Initialize leaves the list null.
			ack.mailbox = new List<_stMailBoxInfo>();
			ack.mailbox.Add(mail_.ToData(s_.MemCharacter.MemCharPk));
			s_.Send(PACKET.MS2_ML_MAILBOX_INSERT_ACK, ack);
		}

		// page counts from 1, MemMailPageSize mails a page, newest first.
		private void OnMailList(CServerSession s_, CNewMassage m_)
		{
			MS2_ML_MAILBOX_LIST_REQ req = Body<MS2_ML_MAILBOX_LIST_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.MS2_ML_MAILBOX_LIST_REQ))
				return;

			s_.Send(PACKET.MS2_ML_MAILBOX_LIST_ACK, MailPage(s_.MemCharacter, req.page));
		}

		// The first page, unasked, when the character enters the world (the menu counts its new mail).
		private void SendMailLoad(CServerSession s_)
		{
			s_.Send(PACKET.MS2_ML_MAILBOX_LOAD_ACK, MailPage(s_.MemCharacter, 1));
		}

		private MS2_ML_MAILBOX_LIST_ACK MailPage(CServerCharacter c_, byte page_)
		{
			List<CServerMail> mails = new List<CServerMail>(c_.MemMails);
			mails.Sort((a, b) => b.MemMailPk.CompareTo(a.MemMailPk));
			int page = Math.Max(1, (int)page_);

			MS2_ML_MAILBOX_LIST_ACK ack = New<MS2_ML_MAILBOX_LIST_ACK>();
			ack.result = RESULT_T.SUCCESS;
			ack.totalcount = (uint)mails.Count;
			ack.page = (byte)page;
			for (int i = (page - 1) * MemServer.MemMailPageSize; i < mails.Count && i < page * MemServer.MemMailPageSize; i++)
				ack.mailboxdata.Add(mails[i].ToData(c_.MemCharPk));
			return ack;
		}

		private void OnMailViewed(CServerSession s_, CNewMassage m_)
		{
			Body<MS2_ML_MAILBOX_VIEW_CHECK_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.MS2_ML_MAILBOX_VIEW_CHECK_REQ))
				return;

			foreach (CServerMail mail in s_.MemCharacter.MemMails)
				mail.MemViewCheck = 1;

			MS2_ML_MAILBOX_VIEW_CHECK_ACK ack = New<MS2_ML_MAILBOX_VIEW_CHECK_ACK>();
			ack.result = RESULT_T.SUCCESS;
			s_.Send(PACKET.MS2_ML_MAILBOX_VIEW_CHECK_ACK, ack);
		}

		// What the mail carries is given and the mail goes. value in the answer is the new total for
		// money, honor points and cash, else the mail's own value.
		private void OnMailReceive(CServerSession s_, CNewMassage m_)
		{
			X2G_NEW_MAILBOX_RECEIPT_REQ req = Body<X2G_NEW_MAILBOX_RECEIPT_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_NEW_MAILBOX_RECEIPT_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			CServerMail mail = c.FindMail(req.pk);
			RESULT_T result = RESULT_T.SUCCESS;
			if (null == mail)
				result = RESULT_T.ERR_NOT_FOUND_MAILBOX_TO_PK;
			else if (eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_ITEM == mail.MemIncludeType && c.IsInventoryFull)
				result = RESULT_T.ERR_FULL_INVENTORY;
			else if (eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_MERCENARY == mail.MemIncludeType && c.MemCardInventorySize <= c.MemCards.Count)
				result = RESULT_T.ERR_WRONG_SIZE_CARDINVENTORY;
			if (RESULT_T.SUCCESS != result)
			{
				Fail(s_, PACKET.X2G_NEW_MAILBOX_RECEIPT_REQ, result, "can't receive mail " + req.pk);
				return;
			}

			X2G_NEW_MAILBOX_RECEIPT_ACK ack = New<X2G_NEW_MAILBOX_RECEIPT_ACK>();
			ack.result = RESULT_T.SUCCESS;
			ack.pk = mail.MemMailPk;
			ack.type = (byte)mail.MemIncludeType;
			ack.value = mail.MemValue;
			int amount = (int)Math.Min((long)mail.MemValue * Math.Max(1u, mail.MemCount), int.MaxValue);
			switch (mail.MemIncludeType)
			{
				case eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_MONEY:
				case eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_PAY_MONEY:
					c.MemMoney += amount;
					ack.value = (uint)c.MemMoney;
					break;
				case eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_HONORPOINT:
					c.MemHonor += amount;
					ack.value = (uint)c.MemHonor;
					break;
				case eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_CASH:
				case eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_PAY_CASH:
					c.MemCash += amount;
					ack.value = (uint)c.MemCash;
					break;
				case eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_SATIATION:
					c.MemSatiation = (ushort)Math.Min(ushort.MaxValue, c.MemSatiation + amount);
					ack.value = c.MemSatiation;
					break;
				case eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_BATTLE_SATIATION:
					c.MemBattlePower = (ushort)Math.Min(ushort.MaxValue, c.MemBattlePower + amount);
					ack.value = c.MemBattlePower;
					break;
				case eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_ITEM:
					{
						CServerItem item = c.AddItem((ushort)mail.MemValue, (byte)Math.Min(byte.MaxValue, Math.Max(1u, mail.MemCount)));
						item.MemGrade = mail.MemGrade;
						ack.vecItemData.Add(item.ToData());
					}
					break;
				case eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_MERCENARY:
					ack.vecCardData.Add(c.AddCard((ushort)mail.MemValue).ToData());
					break;
			}
			c.MemMails.Remove(mail);
			s_.Send(PACKET.X2G_NEW_MAILBOX_RECEIPT_ACK, ack);
		}

		// A friend gets MemFriendHonorGift honor points by mail, once a day from each friend.
		private void OnHonorGift(CServerSession s_, CNewMassage m_)
		{
			MS2_ML_MAILBOX_INSERT_HONORPOINT_REQ req = Body<MS2_ML_MAILBOX_INSERT_HONORPOINT_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.MS2_ML_MAILBOX_INSERT_HONORPOINT_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			CServerCharacter friend = c.MemFriends.Contains(req.friendpk) ? MemServer.FindCharacter(req.friendpk) : null;
			long last;
			RESULT_T result = RESULT_T.SUCCESS;
			if (null == friend)
				result = FAIL_NOT_FOUND;
			else if (c.MemHonorGiftTime.TryGetValue(req.friendpk, out last) && new DateTime(last).Date == DateTime.Today)
				result = FAIL_ALREADY;
			if (RESULT_T.SUCCESS != result)
			{
				Fail(s_, PACKET.MS2_ML_MAILBOX_INSERT_HONORPOINT_REQ, result, "can't send honor points to " + req.friendpk);
				return;
			}

			c.MemHonorGiftTime[req.friendpk] = DateTime.Now.Ticks;
			CServerMail mail = friend.AddMail(eMAILBOX_INCLUDE_TYPE.MAILBOX_INCLUDE_HONORPOINT, (uint)MemServer.MemFriendHonorGift, 1, c.MemNickName);
			mail.MemMailType = (byte)eMAIL_TYPE.MAIL_TYPE_ADMIN;
			SendMailInserted(MemServer.FindSession(friend), mail);

			MS2_ML_MAILBOX_INSERT_HONORPOINT_ACK ack = New<MS2_ML_MAILBOX_INSERT_HONORPOINT_ACK>();
			ack.result_ = RESULT_T.SUCCESS;
			ack.frienddata_.AddRange(FriendInfos(c));
			s_.Send(PACKET.MS2_ML_MAILBOX_INSERT_HONORPOINT_ACK, ack);
		}
		#endregion

		#region friends
		private List<_stFriendInfo> FriendInfos(CServerCharacter c_)
		{
			List<_stFriendInfo> list = new List<_stFriendInfo>();
			foreach (uint pk in c_.MemFriends)
			{
				CServerCharacter friend = MemServer.FindCharacter(pk);
				if (null == friend)
					continue;

				long time;
				_stFriendInfo info = new _stFriendInfo();
				info.charpk_ = friend.MemCharPk;
				info.friendpk_ = friend.MemCharPk;
				info.friendnick_ = friend.MemNickName;
				info.friendjob_ = friend.MemCharCode;
				info.friendlevel_ = friend.MemLevel;
				info.friendlasttime_ = DateTime.Now.Ticks;
				info.friendhonorpointtime_ = c_.MemHonorGiftTime.TryGetValue(pk, out time) ? time : 0;
				info.friendrent_ = c_.MemRentTime.TryGetValue(pk, out time) ? time : 0;
				info.viewcheck_ = (byte)(c_.MemNewFriends.Contains(pk) ? 1 : 0);
				info.connect_ = (byte)(null != MemServer.FindSession(friend) ? 1 : 0);
				list.Add(info);
			}
			return list;
		}

		// MS2_FR_FRIEND_LOAD_ACK, then the requests waiting: MS2_FR_FRIEND_REQUEST_LOAD_ACK raw (ushort
		// result, ushort count, then per request the fields of _stFriendRequestInfo in order, the
		// request named by the asker's character pk).
		private void SendFriendList(CServerSession s_)
		{
			if (null == s_ || false == s_.IsPlaying)
				return;

			MS2_FR_FRIEND_LOAD_ACK ack = New<MS2_FR_FRIEND_LOAD_ACK>();
			ack.result_ = RESULT_T.SUCCESS;
			ack.frienddata_.AddRange(FriendInfos(s_.MemCharacter));
			s_.Send(PACKET.MS2_FR_FRIEND_LOAD_ACK, ack);

			List<CServerCharacter> askers = new List<CServerCharacter>();
			foreach (uint pk in s_.MemCharacter.MemFriendRequests)
			{
				CServerCharacter asker = MemServer.FindCharacter(pk);
				if (null != asker)
					askers.Add(asker);
			}
			CNewMassage reply = CServerSession.Raw(PACKET.MS2_FR_FRIEND_REQUEST_LOAD_ACK) + (ushort)RESULT_T.SUCCESS + (ushort)askers.Count;
			CServerCharacter me = s_.MemCharacter;
			foreach (CServerCharacter asker in askers)
				reply = reply + asker.MemCharPk + asker.MemCharPk + me.MemCharPk + CServerSession.Text(asker.MemNickName) + CServerSession.Text(me.MemNickName)
					+ asker.MemCharCode + me.MemCharCode + asker.MemLevel + me.MemLevel + 0L + (byte)(me.MemNewFriendRequests.Contains(asker.MemCharPk) ? 1 : 0);
			s_.SendRaw(reply);
		}

		// One _stFriendRecommend in field order: string nickname, byte job, byte level, long time it
		// was made, uint charpk.
		private static CNewMassage AddRecommend(CNewMassage message_, CServerCharacter c_)
		{
			return message_ + CServerSession.Text(c_.MemNickName) + c_.MemCharCode + c_.MemLevel + c_.MemCreated.Ticks + c_.MemCharPk;
		}

		// Raw: string nickname. Raw answer: ushort result, then the one found as AddRecommend writes it.
		private void OnFriendSearch(CServerSession s_, CNewMassage m_)
		{
			string nick = m_ - "";
			if (false == Playing(s_, PACKET.MS2_FR_FRIEND_NICK_CHECK_REQ))
				return;

			CServerCharacter found = MemServer.FindCharacter(nick);
			if (null == found || found == s_.MemCharacter)
			{
				Fail(s_, PACKET.MS2_FR_FRIEND_NICK_CHECK_REQ, FAIL_NOT_FOUND, "no other character named '" + nick + "'");
				return;
			}
			s_.SendRaw(AddRecommend(CServerSession.Raw(PACKET.MS2_FR_FRIEND_NICK_CHECK_ACK) + (ushort)RESULT_T.SUCCESS, found));
		}

		// Raw: string nickname. The request waits with the one asked, who sees it at once when online.
		// Raw answer: ushort result, string nickname.
		private void OnFriendAsk(CServerSession s_, CNewMassage m_)
		{
			string nick = m_ - "";
			if (false == Playing(s_, PACKET.MS2_FR_FRIEND_REQUEST_INSERT_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			CServerCharacter asked = MemServer.FindCharacter(nick);
			RESULT_T result = RESULT_T.SUCCESS;
			if (null == asked || asked == c)
				result = FAIL_NOT_FOUND;
			else if (c.MemFriends.Contains(asked.MemCharPk) || asked.MemFriendRequests.Contains(c.MemCharPk))
				result = FAIL_ALREADY;
			else if (MemServer.MemMaxFriends <= c.MemFriends.Count)
				result = RESULT_T.ERR_GET_VALUE_IS_TOO_LARGE;
			if (RESULT_T.SUCCESS != result)
			{
				Fail(s_, PACKET.MS2_FR_FRIEND_REQUEST_INSERT_REQ, result, "can't ask '" + nick + "' to be a friend");
				return;
			}

			asked.MemFriendRequests.Add(c.MemCharPk);
			asked.MemNewFriendRequests.Add(c.MemCharPk);
			s_.SendRaw(CServerSession.Raw(PACKET.MS2_FR_FRIEND_REQUEST_INSERT_ACK) + (ushort)RESULT_T.SUCCESS + CServerSession.Text(asked.MemNickName));
			SendFriendList(MemServer.FindSession(asked));
		}

		// Raw: uint charpk of the one who asked. Both become friends and get their list again.
		// Raw answer: ushort result, uint charpk.
		private void OnFriendAccept(CServerSession s_, CNewMassage m_)
		{
			uint charpk = m_ - (uint)0;
			if (false == Playing(s_, PACKET.MS2_FR_FRIEND_REQUEST_ACCEPT_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			CServerCharacter asker = c.MemFriendRequests.Contains(charpk) ? MemServer.FindCharacter(charpk) : null;
			if (null == asker)
			{
				Fail(s_, PACKET.MS2_FR_FRIEND_REQUEST_ACCEPT_REQ, FAIL_NOT_FOUND, "no request from " + charpk);
				return;
			}

			c.MemFriendRequests.Remove(charpk);
			asker.MemFriendRequests.Remove(c.MemCharPk);
			if (false == c.MemFriends.Contains(charpk))
				c.MemFriends.Add(charpk);
			if (false == asker.MemFriends.Contains(c.MemCharPk))
				asker.MemFriends.Add(c.MemCharPk);
			c.MemNewFriendRequests.Remove(charpk);
			c.MemNewFriends.Add(charpk);
			asker.MemNewFriends.Add(c.MemCharPk);

			s_.SendRaw(CServerSession.Raw(PACKET.MS2_FR_FRIEND_REQUEST_ACCEPT_ACK) + (ushort)RESULT_T.SUCCESS + charpk);
			SendFriendList(s_);
			SendFriendList(MemServer.FindSession(asker));
		}

		// Raw: uint charpk of the one who asked. Raw answer: ushort result, uint charpk.
		private void OnFriendRefuse(CServerSession s_, CNewMassage m_)
		{
			uint charpk = m_ - (uint)0;
			if (false == Playing(s_, PACKET.MS2_FR_FRIEND_REQUEST_DELETE_REQ))
				return;

			if (false == s_.MemCharacter.MemFriendRequests.Remove(charpk))
			{
				Fail(s_, PACKET.MS2_FR_FRIEND_REQUEST_DELETE_REQ, FAIL_NOT_FOUND, "no request from " + charpk);
				return;
			}
			s_.MemCharacter.MemNewFriendRequests.Remove(charpk);
			s_.SendRaw(CServerSession.Raw(PACKET.MS2_FR_FRIEND_REQUEST_DELETE_ACK) + (ushort)RESULT_T.SUCCESS + charpk);
		}

		private void OnFriendDelete(CServerSession s_, CNewMassage m_)
		{
			MS2_FR_FRIEND_DELETE_REQ req = Body<MS2_FR_FRIEND_DELETE_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.MS2_FR_FRIEND_DELETE_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			if (false == c.MemFriends.Remove(req.friendpk_))
			{
				Fail(s_, PACKET.MS2_FR_FRIEND_DELETE_REQ, FAIL_NOT_FOUND, "no friend " + req.friendpk_);
				return;
			}
			c.MemNewFriends.Remove(req.friendpk_);
			CServerCharacter friend = MemServer.FindCharacter(req.friendpk_);
			if (null != friend)
			{
				friend.MemFriends.Remove(c.MemCharPk);
				friend.MemNewFriends.Remove(c.MemCharPk);
			}

			MS2_FR_FRIEND_DELETE_ACK ack = New<MS2_FR_FRIEND_DELETE_ACK>();
			ack.result_ = RESULT_T.SUCCESS;
			ack.friendpk_ = req.friendpk_;
			s_.Send(PACKET.MS2_FR_FRIEND_DELETE_ACK, ack);
			if (null != friend)
				SendFriendList(MemServer.FindSession(friend));
		}

		// Characters that are neither this one, nor its friends, nor asked already; online ones first.
		// Raw answer: ushort result, ushort count, then each as AddRecommend writes it.
		private void OnFriendRecommend(CServerSession s_, CNewMassage m_)
		{
			if (false == Playing(s_, PACKET.MS2_FR_FRIEND_RECOMMEND_LIST_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			List<CServerCharacter> list = new List<CServerCharacter>();
			foreach (CServerCharacter other in MemServer.AllCharacters())
			{
				if (other == c || c.MemFriends.Contains(other.MemCharPk) || other.MemFriendRequests.Contains(c.MemCharPk))
					continue;
				list.Add(other);
			}
			list.Sort((a, b) => (null == MemServer.FindSession(b) ? 0 : 1).CompareTo(null == MemServer.FindSession(a) ? 0 : 1));
			if (10 < list.Count)
				list.RemoveRange(10, list.Count - 10);
			CNewMassage message = CServerSession.Raw(PACKET.MS2_FR_FRIEND_RECOMMEND_LIST_ACK) + (ushort)RESULT_T.SUCCESS + (ushort)list.Count;
			foreach (CServerCharacter other in list)
				message = AddRecommend(message, other);
			s_.SendRaw(message);
		}

		// Raw: byte type (the list seen: 1 friends, 2 requests). Raw answer: ushort result, byte type.
		private void OnFriendViewed(CServerSession s_, CNewMassage m_)
		{
			byte type = m_ - (byte)0;
			if (false == Playing(s_, PACKET.MS2_FR_FRIEND_VIEW_CHECK_REQ))
				return;

			if (1 == type)
				s_.MemCharacter.MemNewFriends.Clear();
			else if (2 == type)
				s_.MemCharacter.MemNewFriendRequests.Clear();
			s_.SendRaw(CServerSession.Raw(PACKET.MS2_FR_FRIEND_VIEW_CHECK_ACK) + (ushort)RESULT_T.SUCCESS + type);
		}

		// Raw answer: ushort result, ushort count, then the uint charpk of each friend online.
		private void OnFriendsOnline(CServerSession s_, CNewMassage m_)
		{
			if (false == Playing(s_, PACKET.MS2_FR_CONNECTING_FRIEND_REQ))
				return;

			List<uint> online = s_.MemCharacter.MemFriends.FindAll(p => null != MemServer.FindCharacter(p) && null != MemServer.FindSession(MemServer.FindCharacter(p)));
			CNewMassage message = CServerSession.Raw(PACKET.MS2_FR_CONNECTING_FRIEND_ACK) + (ushort)RESULT_T.SUCCESS + (ushort)online.Count;
			foreach (uint pk in online)
				message += pk;
			s_.SendRaw(message);
		}

		// The character named: what it wears and its soldiers in the party (the friend lobby).
		private void OnUserInformation(CServerSession s_, CNewMassage m_)
		{
			X2G_UR_USER_INFORMATION_REQ req = Body<X2G_UR_USER_INFORMATION_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_UR_USER_INFORMATION_REQ))
				return;

			CServerCharacter found = MemServer.FindCharacter(req.nickname);
			if (null == found)
			{
				Fail(s_, PACKET.X2G_UR_USER_INFORMATION_REQ, FAIL_NOT_FOUND, "no character named '" + req.nickname + "'");
				return;
			}

			_stUserInformation info = new _stUserInformation();
			info.nickname_ = found.MemNickName;
			info.job_ = found.MemCharCode;
			info.level_ = found.MemLevel;
			info.rank_ = RankOf(found);
			info.equip = new List<_stEquipData>();
			foreach (CServerItem item in found.MemItems)
			{
				if (item.IsEquipped && 0 == item.MemOwnerPk)
					info.equip.Add(item.ToEquipData());
			}
			info.mercenary = BattleCards(found);

			X2G_UR_USER_INFORMATION_ACK ack = New<X2G_UR_USER_INFORMATION_ACK>();
			ack.result = RESULT_T.SUCCESS;
			ack.type = req.type;
			ack.vecUserInformation.Add(info);
			s_.Send(PACKET.X2G_UR_USER_INFORMATION_ACK, ack);
		}

		// Raw: string nickname, string message. The one named gets it as a whisper line of
		// X2G_BD_CHAT_NTF. Raw answer: ushort result, string nickname, string message (the sender's
		// own whisper line).
		private void OnWhisper(CServerSession s_, CNewMassage m_)
		{
			string nick = m_ - "";
			string text = m_ - "";
			if (false == Playing(s_, PACKET.MS2_FR_FRIEND_WHISPER_REQ))
				return;

			CServerCharacter to = MemServer.FindCharacter(nick);
			CServerSession toSession = null == to ? null : MemServer.FindSession(to);
			if (null == toSession || to == s_.MemCharacter || string.IsNullOrEmpty(text))
			{
				Fail(s_, PACKET.MS2_FR_FRIEND_WHISPER_REQ, FAIL_NOT_FOUND, "'" + nick + "' is not online");
				return;
			}

			s_.SendRaw(CServerSession.Raw(PACKET.MS2_FR_FRIEND_WHISPER_ACK) + (ushort)RESULT_T.SUCCESS + CServerSession.Text(to.MemNickName) + CServerSession.Text(text));
			SendWhisperLine(toSession, s_.MemCharacter, to, text, CHAT_TYPE.eChat_Type_Whisper);
		}

		private void SendWhisperLine(CServerSession s_, CServerCharacter from_, CServerCharacter to_, string text_, CHAT_TYPE type_)
		{
			_stChattingData line = new _stChattingData();
			line.fromid_ = from_.MemCharPk;
			line.fromnick_ = from_.MemNickName;
			line.toid_ = to_.MemCharPk;
			line.tonick_ = to_.MemNickName;
			line.type_ = (byte)type_;
			line.chatmsg_ = text_;

			X2G_BD_CHAT_NTF ntf = New<X2G_BD_CHAT_NTF>();
			ntf.chatdata.Add(line);
			s_.Send(PACKET.X2G_BD_CHAT_NTF, ntf);
		}
		#endregion

		#region renting, soldiers of friends
		private void OnFriendRent(CServerSession s_, CNewMassage m_)
		{
			MS2_IT_SET_RENT_REQ req = Body<MS2_IT_SET_RENT_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.MS2_IT_SET_RENT_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			if (false == c.MemFriends.Contains(req.friendpk))
			{
				Fail(s_, PACKET.MS2_IT_SET_RENT_REQ, FAIL_NOT_FOUND, "no friend " + req.friendpk);
				return;
			}
			c.MemRentTime[req.friendpk] = DateTime.Now.Ticks;

			MS2_IT_SET_RENT_ACK ack = New<MS2_IT_SET_RENT_ACK>();
			ack.result = RESULT_T.SUCCESS;
			ack.friendpk = req.friendpk;
			ack.time = c.MemRentTime[req.friendpk];
			s_.Send(PACKET.MS2_IT_SET_RENT_ACK, ack);
		}

		// The game's own soldier, once until the check is set again.
		private void OnNpcRent(CServerSession s_, CNewMassage m_)
		{
			Body<X2G_FR_NPC_RENT_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_FR_NPC_RENT_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			if (0 == c.MemNpcRentCheck)
			{
				Fail(s_, PACKET.X2G_FR_NPC_RENT_REQ, FAIL_ALREADY, "the npc soldier is rented already");
				return;
			}
			c.MemNpcRentCheck = 0;

			X2G_FR_NPC_RENT_ACK ack = New<X2G_FR_NPC_RENT_ACK>();
			ack.result = RESULT_T.SUCCESS;
			s_.Send(PACKET.X2G_FR_NPC_RENT_ACK, ack);
		}

		// The party soldiers of each friend asked for.
		private void OnFriendCards(CServerSession s_, CNewMassage m_)
		{
			X2G_FR_MERCENARY_REQ req = Body<X2G_FR_MERCENARY_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_FR_MERCENARY_REQ))
				return;

			X2G_FR_MERCENARY_ACK ack = New<X2G_FR_MERCENARY_ACK>();
			ack.result = RESULT_T.SUCCESS;
			foreach (_stFriendMercenaryRequest request in req.vecFMR)
			{
				CServerCharacter friend = s_.MemCharacter.MemFriends.Contains(request.friendcharpk) ? MemServer.FindCharacter(request.friendcharpk) : null;
				if (null == friend)
					continue;

				_stFriendMercenary entry = new _stFriendMercenary();
				entry.friendcharpk = friend.MemCharPk;
				entry.vecFriendMerInfo = new List<_stFriendMercenaryInfo>();
				foreach (CServerCard card in friend.MemCards)
				{
					if (0 == card.MemSlot)
						continue;
					entry.vecFriendMerInfo.Add(new _stFriendMercenaryInfo { merpk_ = card.MemPk, mercode_ = card.MemCode, slot_ = card.MemSlot, enchant_ = card.MemEnchant, level_ = card.MemLevel });
				}
				ack.vecFriendMercenary.Add(entry);
			}
			s_.Send(PACKET.X2G_FR_MERCENARY_ACK, ack);
		}

		// What each chosen friend brings into battle: its skills, what it wears, what its chosen
		// soldiers wear.
		private void OnFriendPrepare(CServerSession s_, CNewMassage m_)
		{
			X2G_FR_BATTLE_PREPARE_REQ req = Body<X2G_FR_BATTLE_PREPARE_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_FR_BATTLE_PREPARE_REQ))
				return;

			X2G_FR_BATTLE_PREPARE_ACK ack = New<X2G_FR_BATTLE_PREPARE_ACK>();
			ack.result = RESULT_T.SUCCESS;
			foreach (_stFriendBattlePrepareRequest request in req.vecFBPR)
			{
				CServerCharacter friend = s_.MemCharacter.MemFriends.Contains(request.friendcharpk) ? MemServer.FindCharacter(request.friendcharpk) : null;
				if (null == friend)
				{
					Fail(s_, PACKET.X2G_FR_BATTLE_PREPARE_REQ, FAIL_NOT_FOUND, "no friend " + request.friendcharpk);
					return;
				}

				_stFriendPrepare entry = new _stFriendPrepare();
				entry.friendcharpk = friend.MemCharPk;
				entry.titlecode = friend.MemTitleCode;
				entry.titlehonor = friend.MemTitleHonor;
				entry.vecFriendSkill = new List<_stSkillInfo> { SkillInfo(friend) };
				entry.vecFriendEquip = new List<_stEquipData>();
				entry.vecFriendMerEquip = new List<_stFriendMercenaryEquip>();
				foreach (CServerItem item in friend.MemItems)
				{
					if (item.IsEquipped && 0 == item.MemOwnerPk)
						entry.vecFriendEquip.Add(item.ToEquipData());
				}
				if (null != request.vecMercenaryPk)
				{
					foreach (_stMercenaryPk mer in request.vecMercenaryPk)
					{
						_stFriendMercenaryEquip equip = new _stFriendMercenaryEquip();
						equip.merpk = mer.pk_;
						equip.vecMerEquip = new List<_stEquipData>();
						foreach (CServerItem item in friend.MemItems)
						{
							if (item.IsEquipped && mer.pk_ == item.MemOwnerPk)
								equip.vecMerEquip.Add(item.ToEquipData());
						}
						entry.vecFriendMerEquip.Add(equip);
					}
				}
				ack.vecFriendPrepare.Add(entry);
			}
			s_.Send(PACKET.X2G_FR_BATTLE_PREPARE_ACK, ack);
		}

		private static _stSkillInfo SkillInfo(CServerCharacter c_)
		{
			_stSkillInfo info = new _stSkillInfo();
			foreach (_stCharCode job in c_.MemJobs)
			{
				if (job.code != c_.MemCharCode)
					continue;
				info.skillslot1 = job.skillslot1;
				info.skillslot2 = job.skillslot2;
				info.skillslot3 = job.skillslot3;
				info.skillslot4 = job.skillslot4;
			}
			return info;
		}
		#endregion

		#region recommenders, requests
		private void OnRecommenderTab(CServerSession s_, CNewMassage m_)
		{
			Body<X2G_RECOMMENDER_TAB_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_RECOMMENDER_TAB_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			X2G_RECOMMENDER_TAB_ACK ack = New<X2G_RECOMMENDER_TAB_ACK>();
			ack.result = RESULT_T.SUCCESS;
			_stRecommenderInfo info = new _stRecommenderInfo();
			info.count_ = c.MemRecommendCount;
			info.check1_ = c.MemRecommendChecks[0];
			info.check2_ = c.MemRecommendChecks[1];
			info.check3_ = c.MemRecommendChecks[2];
			info.check4_ = c.MemRecommendChecks[3];
			ack.info.Add(info);
			s_.Send(PACKET.X2G_RECOMMENDER_TAB_ACK, ack);
		}

		// count 1 to 4: the reward for count * MemRecommendStep recommenders, once each.
		private void OnRecommenderReward(CServerSession s_, CNewMassage m_)
		{
			X2G_RECOMMENDER_REWARD_REQ req = Body<X2G_RECOMMENDER_REWARD_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_RECOMMENDER_REWARD_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			RESULT_T result = RESULT_T.SUCCESS;
			if (req.count < 1 || 4 < req.count || c.MemRecommendCount < req.count * MemServer.MemRecommendStep)
				result = RESULT_T.ERR_CANT_RECOMMENDER_COUNT_REWARD;
			else if (0 != c.MemRecommendChecks[req.count - 1])
				result = RESULT_T.ERR_ALREADY_RECEIPT_RECOMMENDER_COUNT_REWARD;
			if (RESULT_T.SUCCESS != result)
			{
				Fail(s_, PACKET.X2G_RECOMMENDER_REWARD_REQ, result, "no recommender reward " + req.count + " (" + c.MemRecommendCount + " recommenders)");
				return;
			}
			c.MemRecommendChecks[req.count - 1] = 1;

			X2G_RECOMMENDER_REWARD_ACK ack = New<X2G_RECOMMENDER_REWARD_ACK>();
			ack.result = RESULT_T.SUCCESS;
			s_.Send(PACKET.X2G_RECOMMENDER_REWARD_ACK, ack);
		}

		private void OnRequestCompleteCount(CServerSession s_, CNewMassage m_)
		{
			if (false == Playing(s_, PACKET.X2G_REQUEST_COMPLETE_COUNT_REQ))
				return;

			X2G_REQUEST_COMPLETE_COUNT_ACK ack = new X2G_REQUEST_COMPLETE_COUNT_ACK();
			ack.Initialize();
			ack.Result = RESULT_T.SUCCESS;
			ack.completeCount = s_.MemCharacter.MemRequestCompleteCount;
			s_.Send(PACKET.X2G_REQUEST_COMPLETE_COUNT_ACK, ack);
		}

		// The hidden request scroll (the item) is used up: its code is the character's hidden request
		// now, which its friends see in place of the one it drops.
		private void OnHiddenRequestInsert(CServerSession s_, CNewMassage m_)
		{
			MS2_RE_HIDDEN_REQUEST_INSERT_REQ req = Body<MS2_RE_HIDDEN_REQUEST_INSERT_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.MS2_RE_HIDDEN_REQUEST_INSERT_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			CServerItem item = c.FindItem(req.Itemindex);
			if (null == item || item.IsEquipped)
			{
				Fail(s_, PACKET.MS2_RE_HIDDEN_REQUEST_INSERT_REQ, RESULT_T.ERR_ITEM_USE_ITEM_NOT_FOUND, "no item " + req.Itemindex);
				return;
			}
			item.MemCount--;
			if (0 == item.MemCount)
				c.MemItems.Remove(item);
			c.MemHiddenRequestCode = item.MemItemCode;
			c.MemHiddenRequestEndTime = 0;
			c.MemHiddenRequestHelpers.Clear();
			foreach (uint pk in c.MemFriends)
			{
				CServerCharacter friend = MemServer.FindCharacter(pk);
				if (null == friend)
					continue;
				friend.MemRequests.RemoveAll(p => p.MemFriendPk == c.MemCharPk && 2 == p.MemType && 0 == p.MemAccept);
				friend.AddRequest(c, 2);
			}

			MS2_RE_HIDDEN_REQUEST_INSERT_ACK ack = New<MS2_RE_HIDDEN_REQUEST_INSERT_ACK>();
			ack.Result = RESULT_T.SUCCESS;
			s_.Send(PACKET.MS2_RE_HIDDEN_REQUEST_INSERT_ACK, ack);

			X2G_IT_USE_ITEM_ACK used = new X2G_IT_USE_ITEM_ACK();
			used.Initialize();
			used.useitem.Add(new _stUseItemChar { charpk = c.MemCharPk, itemindex_ = item.MemItemIndex, itemcount_ = item.MemCount });
			s_.Send(PACKET.X2G_IT_USE_ITEM_ACK, used);
		}
		#endregion
	}
}
