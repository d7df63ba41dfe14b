// Stand-in for the game server: the supply requests between friends (MS2_RE_*). The refreshes have
// no struct: they go out raw, in the order CRequestManager reads them.
using System;
using System.Collections.Generic;
using ServerModule;
using ServerNet.Protocol.Tcp;

namespace GameServer
{
	public partial class CServerDispatcher
	{
		#region requests
		private string NickOf(uint charpk_)
		{
			CServerCharacter c = MemServer.FindCharacter(charpk_);
			return null == c ? string.Empty : c.MemNickName;
		}

		// The helpers of the hidden request of the friend who asks request_.
		private byte HelpersOf(CServerRequest request_)
		{
			CServerCharacter owner = MemServer.FindCharacter(request_.MemFriendPk);
			return (byte)(null == owner ? 0 : owner.MemHiddenRequestHelpers.Count);
		}

		// Raw answer: ushort result; the character's own request (long pk, byte level, ushort hidden
		// code, byte count being carried out, byte normal and byte hidden counts left today, long end
		// of the hidden request, byte helpers and byte 3 helpers needed, ushort count + byte level and
		// string nickname of each helper, ushort count + long pk and string nickname of each reward
		// left); ushort count + the friends' normal requests (long pk, byte level, string nickname, byte
		// accept, long end); ushort count + the hidden ones (long pk, ushort code, string nickname,
		// byte accept, long end, byte helpers, byte 3).
		private void OnRequestRefresh(CServerSession s_, CNewMassage m_)
		{
			if (false == Playing(s_, PACKET.MS2_RE_USER_REQUEST_REFRESH_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			CNewMassage reply = CServerSession.Raw(PACKET.MS2_RE_USER_REQUEST_REFRESH_ACK) + (ushort)RESULT_T.SUCCESS
				+ (long)c.MemCharPk + c.MemRequestLevel + c.MemHiddenRequestCode + c.MemRequestNowCount
				+ c.MemNormalRequestCount + c.MemHiddenRequestCount + c.MemHiddenRequestEndTime
				+ (byte)c.MemHiddenRequestHelpers.Count + (byte)3 + (ushort)c.MemHiddenRequestHelpers.Count;
			foreach (CServerCharacter helper in c.MemHiddenRequestHelpers)
				reply = reply + helper.MemLevel + CServerSession.Text(helper.MemNickName);
			reply += (ushort)c.MemRequestRewards.Count;
			foreach (CServerRequest reward in c.MemRequestRewards)
				reply = reply + reward.MemPk + CServerSession.Text(NickOf(reward.MemFriendPk));

			List<CServerRequest> normal = c.MemRequests.FindAll(p => 1 == p.MemType);
			reply += (ushort)normal.Count;
			foreach (CServerRequest request in normal)
				reply = reply + request.MemPk + (byte)request.MemValue + CServerSession.Text(NickOf(request.MemFriendPk)) + request.MemAccept + request.MemEndTime;
			List<CServerRequest> hidden = c.MemRequests.FindAll(p => 2 == p.MemType);
			reply += (ushort)hidden.Count;
			foreach (CServerRequest request in hidden)
				reply = reply + request.MemPk + request.MemValue + CServerSession.Text(NickOf(request.MemFriendPk)) + request.MemAccept + request.MemEndTime + HelpersOf(request) + (byte)3;
			s_.SendRaw(reply);
		}

		// Raw answer: ushort result, ushort count + each friend's request (long pk, byte type, ushort
		// value, string nickname, byte accept, long end, byte helpers, byte 3).
		private void OnMixRequestRefresh(CServerSession s_, CNewMassage m_)
		{
			if (false == Playing(s_, PACKET.MS2_RE_MIX_REQUEST_REFRESH_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			CNewMassage reply = CServerSession.Raw(PACKET.MS2_RE_MIX_REQUEST_REFRESH_ACK) + (ushort)RESULT_T.SUCCESS + (ushort)c.MemRequests.Count;
			foreach (CServerRequest request in c.MemRequests)
				reply = reply + request.MemPk + request.MemType + request.MemValue + CServerSession.Text(NickOf(request.MemFriendPk))
					+ request.MemAccept + request.MemEndTime + HelpersOf(request) + (byte)3;
			s_.SendRaw(reply);
		}

		// Carrying out a friend's open request takes one of today's requests of its kind; it is done
		// MemRequestSeconds later. A hidden one also joins the friend's hidden request, whose time
		// starts with its third helper.
		private void OnNormalRequestCall(CServerSession s_, CNewMassage m_)
		{
			MS2_RE_NORMAL_REQUEST_CALL_REQ req = Body<MS2_RE_NORMAL_REQUEST_CALL_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.MS2_RE_NORMAL_REQUEST_CALL_REQ))
				return;

			if (CarryOut(s_, PACKET.MS2_RE_NORMAL_REQUEST_CALL_REQ, req.FriendRequestPK, 1))
			{
				MS2_RE_NORMAL_REQUEST_CALL_ACK ack = New<MS2_RE_NORMAL_REQUEST_CALL_ACK>();
				ack.Result = RESULT_T.SUCCESS;
				s_.Send(PACKET.MS2_RE_NORMAL_REQUEST_CALL_ACK, ack);
			}
		}

		private void OnHiddenRequestCall(CServerSession s_, CNewMassage m_)
		{
			MS2_RE_HIDDEN_REQUEST_CALL_REQ req = Body<MS2_RE_HIDDEN_REQUEST_CALL_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.MS2_RE_HIDDEN_REQUEST_CALL_REQ))
				return;

			if (CarryOut(s_, PACKET.MS2_RE_HIDDEN_REQUEST_CALL_REQ, req.FriendRequestPK, 2))
			{
				MS2_RE_HIDDEN_REQUEST_CALL_ACK ack = New<MS2_RE_HIDDEN_REQUEST_CALL_ACK>();
				ack.Result = RESULT_T.SUCCESS;
				s_.Send(PACKET.MS2_RE_HIDDEN_REQUEST_CALL_ACK, ack);
			}
		}

		private bool CarryOut(CServerSession s_, PACKET packet_, long pk_, byte type_)
		{
			CServerCharacter c = s_.MemCharacter;
			CServerRequest request = c.MemRequests.Find(p => p.MemPk == pk_ && p.MemType == type_);
			byte left = 1 == type_ ? c.MemNormalRequestCount : c.MemHiddenRequestCount;
			if (null == request)
			{
				Fail(s_, packet_, FAIL_NOT_FOUND, "no request " + pk_);
				return false;
			}
			if (0 != request.MemAccept || 0 == left)
			{
				Fail(s_, packet_, RESULT_T.ERR_QUEST_BAD_STATUS_FOR_REWARD, "request " + pk_ + " not open or none left today (" + left + ")");
				return false;
			}

			request.MemAccept = 1;
			request.MemEndTime = DateTime.Now.AddSeconds(MemServer.MemRequestSeconds).Ticks;
			c.MemRequestNowCount++;
			if (1 == type_)
				c.MemNormalRequestCount--;
			else
				c.MemHiddenRequestCount--;

			CServerCharacter owner = MemServer.FindCharacter(request.MemFriendPk);
			if (2 == type_ && null != owner && owner.MemHiddenRequestHelpers.Count < 3 && false == owner.MemHiddenRequestHelpers.Contains(c))
			{
				owner.MemHiddenRequestHelpers.Add(c);
				if (3 == owner.MemHiddenRequestHelpers.Count)
					owner.MemHiddenRequestEndTime = DateTime.Now.AddSeconds(MemServer.MemHiddenRequestSeconds).Ticks;
			}
			return true;
		}

		// Raw: byte type (1 a friend's normal request done, 2 a friend's hidden one done, 3 a reward a
		// friend left, 4 the character's own hidden request done), long pk (0 for type 4). Each gives
		// MemRequestRewardCount of item MemRequestRewardCode, answered in X2G_RE_REQUEST_REWARD_ACK of
		// the same type. A friend's request done leaves its asker a reward. The list the reward was
		// taken from goes out again: the friends' requests, or the character's own.
		private void OnRequestReward(CServerSession s_, CNewMassage m_)
		{
			byte type = m_ - (byte)0;
			long pk = m_ - 0L;
			if (false == Playing(s_, PACKET.MS2_RE_REQUEST_REWARD_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			long now = DateTime.Now.Ticks;
			CServerRequest request = null;
			RESULT_T result = RESULT_T.SUCCESS;
			switch (type)
			{
				case 1:
				case 2:
					request = c.MemRequests.Find(p => p.MemPk == pk && p.MemType == type);
					if (null == request)
						result = FAIL_NOT_FOUND;
					else if (1 != request.MemAccept || now < request.MemEndTime)
						result = RESULT_T.ERR_QUEST_BAD_STATUS_FOR_REWARD;
					break;
				case 3:
					request = c.MemRequestRewards.Find(p => p.MemPk == pk);
					if (null == request)
						result = FAIL_NOT_FOUND;
					break;
				case 4:
					if (0 == c.MemHiddenRequestCode || c.MemHiddenRequestHelpers.Count < 3 || now < c.MemHiddenRequestEndTime)
						result = RESULT_T.ERR_QUEST_BAD_STATUS_FOR_REWARD;
					break;
				default:
					result = FAIL_PROTOCOL;
					break;
			}
			if (RESULT_T.SUCCESS == result && c.IsInventoryFull)
				result = RESULT_T.ERR_FULL_INVENTORY;
			if (RESULT_T.SUCCESS != result)
			{
				Fail(s_, PACKET.MS2_RE_REQUEST_REWARD_REQ, result, "no reward of type " + type + " for " + pk);
				return;
			}

			switch (type)
			{
				case 1:
				case 2:
					request.MemAccept = 4;
					if (0 < c.MemRequestNowCount)
						c.MemRequestNowCount--;
					CServerCharacter owner = MemServer.FindCharacter(request.MemFriendPk);
					if (1 == type && null != owner)
						owner.MemRequestRewards.Add(new CServerRequest { MemPk = CGameServer.NextRequestPk(), MemFriendPk = c.MemCharPk });
					break;
				case 3:
					c.MemRequestRewards.Remove(request);
					break;
				case 4:
					c.MemHiddenRequestCode = 0;
					c.MemHiddenRequestEndTime = 0;
					c.MemHiddenRequestHelpers.Clear();
					break;
			}

			CServerItem item = c.AddItem(MemServer.MemRequestRewardCode, MemServer.MemRequestRewardCount);
			X2G_RE_REQUEST_REWARD_ACK ack = New<X2G_RE_REQUEST_REWARD_ACK>();
			ack.result = RESULT_T.SUCCESS;
			ack.type = type;
			ack.vecCRR.Add(new _stClientRequestReward { detailtype = 0, value = item.MemCount });
			ack.vecItemData.Add(item.ToData());
			ack.vecShowData.Add(item.ToData());
			s_.Send(PACKET.X2G_RE_REQUEST_REWARD_ACK, ack);

			if (type <= 2)
				OnMixRequestRefresh(s_, m_);
			else
				OnRequestRefresh(s_, m_);
		}
		#endregion
	}
}
