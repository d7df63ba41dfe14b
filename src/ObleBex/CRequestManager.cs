using System.Collections.Generic;
using ServerModule;
using ServerNet.Protocol.Tcp;

namespace ObleBex
{
	/// <summary>
	/// Friend requests (supply requests between friends): the player's own request state, the
	/// friends' requests and the hidden ones, kept from the messenger's refresh replies, with the
	/// day counts the request window shows.
	///
	/// The refresh replies are read in CNewMassage order (see CMessengerManager): a ushort RESULT_T,
	///   MS2_RE_USER_REQUEST_REFRESH_ACK  then _stClientUserRequest in field order (its two lists
	///                                    as count and entries), the list of _stClientFriendRequest
	///                                    and the list of _stClientFriendHiddenRequest
	///   MS2_RE_MIX_REQUEST_REFRESH_ACK   then the list of _stClientFriendMixRequest
	/// </summary>
	public class CRequestManager
	{
		private static CRequestManager Instance;

		public _stClientUserRequest MemMyRequestInfo;
		public List<_stClientFriendRequest> MemFriendList = new List<_stClientFriendRequest>();
		public List<_stClientFriendHiddenRequest> MemHiddenList = new List<_stClientFriendHiddenRequest>();
		public List<_stClientFriendMixRequest> MemRequestList = new List<_stClientFriendMixRequest>();

		// Requests left today, normal and hidden, and the rewards taken against the level's maximum.
		public int MemNormalCount;
		public int MemHiddenCount;
		public int MemMultiCount;
		public int MemMultiMaxCount;

		// The reward being claimed, kept until its reply arrives.
		public uint MemRewardLevel;
		public _stClientUserRequestReward MemRewardData;
		public ScrollList.CRequest_RewardPrefab MemRewardPrefab;

		// Set when a window asked for the refresh to open the request window with it.
		public bool MemUiOpenFlag;

		public static CRequestManager GetInstance
		{
			get
			{
				if (null == Instance)
				{
					Instance = new CRequestManager();
				}
				return Instance;
			}
		}

		public _stClientUserRequest GetMyRequestInfo()
		{
			return MemMyRequestInfo;
		}

		/// <summary>
		/// Takes a request reply of the messenger; false for any other packet.
		/// </summary>
		public bool NetRecivePacket(CNewMassage message_)
		{
			switch (message_.MemPacket)
			{
				case PACKET.MS2_RE_USER_REQUEST_REFRESH_ACK:
					{
						CNewMassage msg = new CNewMassage(message_);
						if (CMessengerManager.Failed(CMessengerManager.ReadResult(msg)))
						{
							MemUiOpenFlag = false;
							return true;
						}

						MemMyRequestInfo = ReadUserRequest(msg);
						MemNormalCount = MemMyRequestInfo.reqcount_;
						MemHiddenCount = MemMyRequestInfo.hiddenreqcount_;
						MemMultiCount = MemMyRequestInfo.nowcount_;

						CMessengerManager.ReadList(msg, MemFriendList, ReadFriendRequest);
						CMessengerManager.ReadList(msg, MemHiddenList, ReadHiddenRequest);
						MemHiddenList.Sort(new HiddenRequestSort());

						Render();
					}
					return true;

				case PACKET.MS2_RE_MIX_REQUEST_REFRESH_ACK:
					{
						CNewMassage msg = new CNewMassage(message_);
						if (CMessengerManager.Failed(CMessengerManager.ReadResult(msg)))
						{
							return true;
						}

						CMessengerManager.ReadList(msg, MemRequestList, ReadMixRequest);

						Render();
					}
					return true;

				case PACKET.MS2_RE_NORMAL_REQUEST_CALL_ACK:
					{
						MS2_RE_NORMAL_REQUEST_CALL_ACK ack = message_.GetData<MS2_RE_NORMAL_REQUEST_CALL_ACK>();
						AfterCall(ack.Result, false);
					}
					return true;

				case PACKET.MS2_RE_HIDDEN_REQUEST_CALL_ACK:
					{
						MS2_RE_HIDDEN_REQUEST_CALL_ACK ack = message_.GetData<MS2_RE_HIDDEN_REQUEST_CALL_ACK>();
						AfterCall(ack.Result, false, true);
					}
					return true;

				case PACKET.MS2_RE_HIDDEN_REQUEST_INSERT_ACK:
					{
						MS2_RE_HIDDEN_REQUEST_INSERT_ACK ack = message_.GetData<MS2_RE_HIDDEN_REQUEST_INSERT_ACK>();
						AfterCall(ack.Result, true);
					}
					return true;
			}

			return false;
		}

		// A carried-out or registered request changes the lists: they are asked for again, and after a
		// carry out the player's own counts too (today's requests left, those running, which the reward
		// reply counts down). A carried-out one plays the window's effect, whose end lifts the splash
		// back the carry out raised.
		private void AfterCall(RESULT_T result_, bool mine_, bool hidden_ = false)
		{
			CNGUIMngr.GetInstance.CloseSmallLoad();
			CGUIRequest win = CNGUIMngr.GetInstance.GetClassAtOpen<CGUIRequest>("RequestWin");
			if (CMessengerManager.Failed(result_))
			{
				if (null != win)
				{
					win.ActiveSplashBack(false);
				}
				return;
			}

			if (mine_)
			{
				AsyncSocketSampleApp.FrmClient.GetInstance.RequestInfoUpdate();
			}
			else
			{
				if (null != win)
				{
					if (hidden_)
					{
						win.PlayHiddenAnimation();
					}
					else
					{
						win.PlayAnimation();
					}
				}
				AsyncSocketSampleApp.FrmClient.GetInstance.RequestMixInfoUpdate();
				AsyncSocketSampleApp.FrmClient.GetInstance.RequestInfoUpdate();
			}
		}

		// Opens the request window when one asked for it, else redraws it when it is open.
		private void Render()
		{
			if (MemUiOpenFlag)
			{
				MemUiOpenFlag = false;
				CNGUIMngr.GetInstance.OpenGUI("RequestWin");
				return;
			}

			CGUIRequest win = CNGUIMngr.GetInstance.GetClassAtOpen<CGUIRequest>("RequestWin");
			if (null != win)
			{
				win.ChildWindowSetting();
			}
		}

		private static _stClientUserRequest ReadUserRequest(CNewMassage msg_)
		{
			_stClientUserRequest info = new _stClientUserRequest();
			info.pk_ = msg_ - (long)0;
			info.level_ = msg_ - (byte)0;
			info.hiddencode_ = msg_ - (ushort)0;
			info.nowcount_ = msg_ - (byte)0;
			info.reqcount_ = msg_ - (byte)0;
			info.hiddenreqcount_ = msg_ - (byte)0;
			info.hiddenreq_endtime = msg_ - (long)0;
			info.hiddenreq_nowcount = msg_ - (byte)0;
			info.hiddenreq_maxcount = msg_ - (byte)0;

			CMessengerManager.ReadList(msg_, info.hidden_request_accept_user, ReadAcceptUser);
			CMessengerManager.ReadList(msg_, info.user_request_reward, ReadReward);
			return info;
		}

		private static _stHiddenRequestAcceptUser ReadAcceptUser(CNewMassage msg_)
		{
			_stHiddenRequestAcceptUser user = new _stHiddenRequestAcceptUser();
			user.level_ = msg_ - (byte)0;
			user.nickname_ = msg_ - string.Empty;
			return user;
		}

		private static _stClientUserRequestReward ReadReward(CNewMassage msg_)
		{
			_stClientUserRequestReward reward = new _stClientUserRequestReward();
			reward.pk_ = msg_ - (long)0;
			reward.friendnick_ = msg_ - string.Empty;
			return reward;
		}

		private static _stClientFriendRequest ReadFriendRequest(CNewMassage msg_)
		{
			_stClientFriendRequest data = new _stClientFriendRequest();
			data.friendrequestpk_ = msg_ - (long)0;
			data.level_ = msg_ - (byte)0;
			data.friendnick_ = msg_ - string.Empty;
			data.accept_ = msg_ - (byte)0;
			data.time_ = msg_ - (long)0;
			return data;
		}

		private static _stClientFriendHiddenRequest ReadHiddenRequest(CNewMassage msg_)
		{
			_stClientFriendHiddenRequest data = new _stClientFriendHiddenRequest();
			data.friendrequestpk_ = msg_ - (long)0;
			data.code_ = msg_ - (ushort)0;
			data.friendnick_ = msg_ - string.Empty;
			data.accept_ = msg_ - (byte)0;
			data.time_ = msg_ - (long)0;
			data.hiddenreq_nowcount = msg_ - (byte)0;
			data.hiddenreq_maxcount = msg_ - (byte)0;
			return data;
		}

		private static _stClientFriendMixRequest ReadMixRequest(CNewMassage msg_)
		{
			_stClientFriendMixRequest data = new _stClientFriendMixRequest();
			data.friendrequestpk = msg_ - (long)0;
			data.type = msg_ - (byte)0;
			data.value = msg_ - (ushort)0;
			data.friendnick = msg_ - string.Empty;
			data.accept = msg_ - (byte)0;
			data.time = msg_ - (long)0;
			data.hiddenreq_nowcount = msg_ - (byte)0;
			data.hiddenreq_maxcount = msg_ - (byte)0;
			return data;
		}
	}
}
