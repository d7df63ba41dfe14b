using System.Collections.Generic;
using ServerModule;
using ServerNet.Protocol.Tcp;

namespace ObleBex
{
	/// <summary>
	/// The messenger side of the client: friend lists, friend requests, search results, the
	/// mailbox and whispers, kept from the messenger replies (MS2_*) that NetRecivePacket takes.
	/// Replies change the lists at once; Update, run every frame by CFrameBase, redraws the open
	/// friend and mail windows and the main menu badges once after a change.
	///
	/// Replies that no protocol struct declares are read in CNewMassage order (as BaseStruct's
	/// UnPack methods do): a ushort RESULT_T first, then the fields below, a list as a ushort
	/// count followed by its entries, strings as CNewMassage's string operator reads them.
	///   MS2_FR_FRIEND_REQUEST_LOAD_ACK   result, list of _stFriendRequestInfo in field order
	///   MS2_FR_FRIEND_RECOMMEND_LIST_ACK result, list of _stFriendRecommend in field order
	///   MS2_FR_FRIEND_NICK_CHECK_ACK     result, one _stFriendRecommend
	///   MS2_FR_FRIEND_REQUEST_INSERT_ACK result
	///   MS2_FR_FRIEND_REQUEST_ACCEPT_ACK result (the request is the one MemDeletePK names)
	///   MS2_FR_FRIEND_REQUEST_DELETE_ACK result, uint RequestCharPK_
	///   MS2_FR_FRIEND_VIEW_CHECK_ACK     result, byte type (1 friends, 2 requests)
	///   MS2_FR_CONNECTING_FRIEND_ACK     result, list of uint friend character pk now connected
	///   MS2_FR_FRIEND_WHISPER_NTF        string from, string message
	///   MS2_FR_FRIEND_WHISPER_ACK        result, string to, string message
	/// MS2_ML_MAILBOX_LOAD_ACK carries an MS2_ML_MAILBOX_LIST_ACK (the first page at login).
	/// </summary>
	public class CMessengerManager
	{
		public enum CheckType
		{
			FRIENDLIST,
			FINDLIST,
			REQUESTLIST,
		}

		private static CMessengerManager Instance;

		// The login screen's connection step (CFrameLogin and CNGUILogin set it).
		public CFrameLogin.eFrmLoginState MemState = CFrameLogin.eFrmLoginState.CONNECT_READY;
		public string MemContactServerName = string.Empty;

		public List<CMyFriendData> MemFriendList = new List<CMyFriendData>();
		public List<CRequestFriendData> MemFriendRequsetInfoList = new List<CRequestFriendData>();
		public List<CFindFriendData> MemFindFriendList = new List<CFindFriendData>();
		// The request whose accept is waiting for its reply.
		public uint MemDeletePK;

		// Mail: the page in view (plus mail that arrived since) and the mailbox total.
		public List<CMailData> MemMailList = new List<CMailData>();
		public int MemMailCount;
		// A gacha mail was claimed: the gacha windows show its draw.
		public bool GachaReceive;

		// The character the friend lobby and friend inventory show.
		public string MemViewFriendInfoName = string.Empty;
		public string MemViewFriendInfoLevel = string.Empty;
		public byte MemViewFriendJob;
		public List<CFriendMercenary> MemViewMercenaryList = new List<CFriendMercenary>();
		public List<COwnItem> MemViewFriendEquipItemList = new List<COwnItem>();

		public bool MemIsSendPacketDiedWorldBoss;

		private bool MemFriendChanged;
		private bool MemMailChanged;

		public static CMessengerManager GetInstance
		{
			get
			{
				if (null == Instance)
				{
					Instance = new CMessengerManager();
				}
				return Instance;
			}
		}

		/// <summary>
		/// Mail not looked at yet among the mail in view.
		/// </summary>
		public int MemMailNewCount
		{
			get
			{
				int count = 0;
				foreach (CMailData mail in MemMailList)
				{
					if (mail.MemIsNew)
					{
						++count;
					}
				}
				return count;
			}
		}

		/// <summary>
		/// Index of the entry with this nickname in the named list, -1 when there is none.
		/// </summary>
		public int ReturnFindIndex(CheckType type_, string nick_)
		{
			switch (type_)
			{
				case CheckType.FRIENDLIST:
					return MemFriendList.FindIndex(p => p.MemFriendNick == nick_);
				case CheckType.FINDLIST:
					return MemFindFriendList.FindIndex(p => p.MemNickName == nick_);
				case CheckType.REQUESTLIST:
					return MemFriendRequsetInfoList.FindIndex(p => p.MemRequestCharNick == nick_);
			}
			return -1;
		}

		public void ClearViewFriend()
		{
			MemViewFriendInfoName = string.Empty;
			MemViewFriendInfoLevel = string.Empty;
			MemViewFriendJob = 0;
			MemViewMercenaryList.Clear();
			MemViewFriendEquipItemList.Clear();
		}

		/// <summary>
		/// Forgets everything of the character (logout).
		/// </summary>
		public void ResetMessanger()
		{
			MemFriendList.Clear();
			MemFriendRequsetInfoList.Clear();
			MemFindFriendList.Clear();
			MemDeletePK = 0;
			MemMailList.Clear();
			MemMailCount = 0;
			GachaReceive = false;
			MemIsSendPacketDiedWorldBoss = false;
			ClearViewFriend();
			MemFriendChanged = false;
			MemMailChanged = false;
		}

		public void Update()
		{
			if (MemFriendChanged)
			{
				MemFriendChanged = false;
				RenderFriend();
			}

			if (MemMailChanged)
			{
				MemMailChanged = false;
				RenderMail();
			}
		}

		private void RenderFriend()
		{
			CNGUIFriendBox box = CNGUIMngr.GetInstance.GetClassAtOpen<CNGUIFriendBox>("FreindListWin");
			if (null != box)
			{
				box.CreateFriendList(false);
				box.UpdateNullText();
				box.FriendBoxNewUpdate();
			}

			CUI_Controller_Right right = GetMainRight();
			if (null != right)
			{
				right.SetFriendNewActive();
			}
		}

		private void RenderMail()
		{
			CNGUIMailBox box = CNGUIMngr.GetInstance.GetClassAtOpen<CNGUIMailBox>("MailBoxWin");
			if (null != box)
			{
				box.CreateItem();
			}

			CUI_Controller_Right right = GetMainRight();
			if (null != right)
			{
				right.SetMailBoxCounter();
			}
		}

		private CUI_Controller_Right GetMainRight()
		{
			INGUIWin win;
			if (false == CNGUIMngr.GetInstance.MemGUIList.TryGetValue("MainBottomRightWin", out win))
			{
				return null;
			}
			CUI_Controller_Right right = win as CUI_Controller_Right;
			if (null == right || null == right.MemWin)
			{
				return null;
			}
			return right;
		}

		/// <summary>
		/// Takes a messenger reply; false for any other packet.
		/// </summary>
		public bool NetRecivePacket(CNewMassage message_)
		{
			switch (message_.MemPacket)
			{
				case PACKET.MS2_FR_FRIEND_LOAD_ACK:
					{
						MS2_FR_FRIEND_LOAD_ACK ack = message_.GetData<MS2_FR_FRIEND_LOAD_ACK>();
						if (Failed(ack.result_))
						{
							return true;
						}
						SetFriendList(ack.frienddata_);
					}
					return true;

				case PACKET.MS2_ML_MAILBOX_INSERT_HONORPOINT_ACK:
					{
						MS2_ML_MAILBOX_INSERT_HONORPOINT_ACK ack = message_.GetData<MS2_ML_MAILBOX_INSERT_HONORPOINT_ACK>();
						if (Failed(ack.result_))
						{
							return true;
						}
						UpdateFriend(ack.frienddata_);
					}
					return true;

				case PACKET.MS2_FR_FRIEND_DELETE_ACK:
					{
						MS2_FR_FRIEND_DELETE_ACK ack = message_.GetData<MS2_FR_FRIEND_DELETE_ACK>();
						if (Failed(ack.result_))
						{
							return true;
						}
						MemFriendList.RemoveAll(p => p.MemFriendpk == ack.friendpk_);
						MemFriendChanged = true;
					}
					return true;

				case PACKET.MS2_FR_FRIEND_REQUEST_LOAD_ACK:
					{
						CNewMassage msg = new CNewMassage(message_);
						if (Failed(ReadResult(msg)))
						{
							return true;
						}

						ReadList(msg, MemFriendRequsetInfoList, p => new CRequestFriendData(ReadRequestInfo(p)));
						MemFriendChanged = true;
					}
					return true;

				case PACKET.MS2_FR_FRIEND_RECOMMEND_LIST_ACK:
					{
						CNewMassage msg = new CNewMassage(message_);
						if (Failed(ReadResult(msg)))
						{
							return true;
						}

						ReadList(msg, MemFindFriendList, p => new CFindFriendData(ReadRecommend(p)));
						MemFriendChanged = true;
					}
					return true;

				case PACKET.MS2_FR_FRIEND_NICK_CHECK_ACK:
					{
						CNewMassage msg = new CNewMassage(message_);
						if (Failed(ReadResult(msg)))
						{
							return true;
						}

						MemFindFriendList.Clear();
						MemFindFriendList.Add(new CFindFriendData(ReadRecommend(msg)));
						MemFriendChanged = true;
					}
					return true;

				case PACKET.MS2_FR_FRIEND_REQUEST_INSERT_ACK:
					{
						// The search bar's request popup waits for this reply.
						CPopupManager.GetInstance.PopupClose();
						Failed(ReadResult(new CNewMassage(message_)));
					}
					return true;

				case PACKET.MS2_FR_FRIEND_REQUEST_ACCEPT_ACK:
					{
						if (Failed(ReadResult(new CNewMassage(message_))))
						{
							return true;
						}

						uint accepted = MemDeletePK;
						MemFriendRequsetInfoList.RemoveAll(p => p.MemRequestCharPK == accepted);
						MemDeletePK = 0;
						MemFriendChanged = true;
					}
					return true;

				case PACKET.MS2_FR_FRIEND_REQUEST_DELETE_ACK:
					{
						CNewMassage msg = new CNewMassage(message_);
						if (Failed(ReadResult(msg)))
						{
							return true;
						}

						uint declined = msg - (uint)0;
						MemFriendRequsetInfoList.RemoveAll(p => p.MemRequestCharPK == declined);
						MemFriendChanged = true;
					}
					return true;

				case PACKET.MS2_FR_FRIEND_VIEW_CHECK_ACK:
					{
						CNewMassage msg = new CNewMassage(message_);
						RESULT_T result = ReadResult(msg);
						if (RESULT_T.SUCCESS != result)
						{
							return true;
						}

						byte type = msg - (byte)0;
						if (1 == type)
						{
							foreach (CMyFriendData friend in MemFriendList)
							{
								friend.MemIsNew = 0;
							}
						}
						else if (2 == type)
						{
							foreach (CRequestFriendData request in MemFriendRequsetInfoList)
							{
								request.MemIsNew = 0;
							}
						}
						MemFriendChanged = true;
					}
					return true;

				case PACKET.MS2_FR_CONNECTING_FRIEND_ACK:
					{
						CNewMassage msg = new CNewMassage(message_);
						RESULT_T result = ReadResult(msg);
						AsyncSocketSampleApp.FrmClient.eUIConnectionFrinedState asked = AsyncSocketSampleApp.FrmClient.GetInstance.MemUIConnectionFrinedState;
						AsyncSocketSampleApp.FrmClient.GetInstance.MemUIConnectionFrinedState = AsyncSocketSampleApp.FrmClient.eUIConnectionFrinedState.NONE;
						if (Failed(result))
						{
							return true;
						}

						List<uint> connected = new List<uint>();
						ReadList(msg, connected, p => p - (uint)0);
						foreach (CMyFriendData friend in MemFriendList)
						{
							friend.MemConnect = (byte)(connected.Contains(friend.MemFriendCharpk) ? 1 : 0);
						}
						MemFriendChanged = true;

						if (AsyncSocketSampleApp.FrmClient.eUIConnectionFrinedState.UI_FRIEND_BOX == asked)
						{
							CNGUIMngr.GetInstance.OpenGUI("FreindListWin");
						}
						else if (AsyncSocketSampleApp.FrmClient.eUIConnectionFrinedState.UI_CHAT_WISPER == asked)
						{
							CNGUIMngr.GetInstance.OpenGUI("UserInfoGroupWin");
						}
					}
					return true;

				case PACKET.MS2_FR_FRIEND_WHISPER_NTF:
					{
						CNewMassage msg = new CNewMassage(message_);
						string from = msg - string.Empty;
						string text = msg - string.Empty;
						CChatManager.GetInstance.AddChatting("[" + from + "]", text, CHAT_TYPE.eChat_Type_Whisper);
						CChatManager.GetInstance.RenderChatting();
					}
					return true;

				case PACKET.MS2_FR_FRIEND_WHISPER_ACK:
					{
						CNewMassage msg = new CNewMassage(message_);
						if (Failed(ReadResult(msg)))
						{
							return true;
						}

						string to = msg - string.Empty;
						string text = msg - string.Empty;
						CChatManager.GetInstance.AddChatting("[" + to + "]", text, CHAT_TYPE.eChat_Type_MyWhisper);
						CChatManager.GetInstance.RenderChatting();
					}
					return true;

				case PACKET.MS2_ML_MAILBOX_LOAD_ACK:
				case PACKET.MS2_ML_MAILBOX_LIST_ACK:
					{
						MS2_ML_MAILBOX_LIST_ACK ack = message_.GetData<MS2_ML_MAILBOX_LIST_ACK>();
						if (Failed(ack.result))
						{
							return true;
						}
						SetMailList(ack.totalcount, ack.mailboxdata);
					}
					return true;

				case PACKET.MS2_ML_MAILBOX_INSERT_ACK:
					{
						MS2_ML_MAILBOX_INSERT_ACK ack = message_.GetData<MS2_ML_MAILBOX_INSERT_ACK>();
						if (Failed(ack.result_))
						{
							return true;
						}
						InsertMail(ack.mailbox);
					}
					return true;

				case PACKET.MS2_ML_MAILBOX_VIEW_CHECK_ACK:
					{
						MS2_ML_MAILBOX_VIEW_CHECK_ACK ack = message_.GetData<MS2_ML_MAILBOX_VIEW_CHECK_ACK>();
						if (RESULT_T.SUCCESS != ack.result)
						{
							return true;
						}
						foreach (CMailData mail in MemMailList)
						{
							mail.MemIsNew = false;
						}
						MemMailChanged = true;
					}
					return true;
			}

			return CRequestManager.GetInstance.NetRecivePacket(message_) || CWorldBossManager.GetInstance.NetRecivePacket(message_);
		}

		/// <summary>
		/// Replaces the friend list with the server's. Mercenaries already known for a friend are
		/// kept until the next mercenary reply.
		/// </summary>
		public void SetFriendList(List<_stFriendInfo> list_)
		{
			List<CMyFriendData> old = MemFriendList;
			MemFriendList = new List<CMyFriendData>();
			if (null != list_)
			{
				foreach (_stFriendInfo info in list_)
				{
					CMyFriendData friend = new CMyFriendData(info);
					CMyFriendData before = old.Find(p => p.MemFriendpk == info.friendpk_);
					if (null != before)
					{
						friend.MercenaryList = before.MercenaryList;
						friend.FriendEquipItemList = before.FriendEquipItemList;
						friend.MemActiveSkillList = before.MemActiveSkillList;
						friend.MemPassiveSkillList = before.MemPassiveSkillList;
					}
					MemFriendList.Add(friend);
				}
			}
			MemFriendChanged = true;
		}

		// Friends the server sends again (after a gift, say) replace their entries.
		private void UpdateFriend(List<_stFriendInfo> list_)
		{
			if (null == list_)
			{
				return;
			}

			foreach (_stFriendInfo info in list_)
			{
				CMyFriendData friend = MemFriendList.Find(p => p.MemFriendpk == info.friendpk_);
				if (null == friend)
				{
					MemFriendList.Add(new CMyFriendData(info));
					continue;
				}

				CMyFriendData update = new CMyFriendData(info);
				friend.MemFriendNick = update.MemFriendNick;
				friend.MemFriendJob = update.MemFriendJob;
				friend.MemFriendLevel = update.MemFriendLevel;
				friend.MemFriendLastTime = update.MemFriendLastTime;
				friend.MemFriendSoulJemTime = update.MemFriendSoulJemTime;
				friend.MemFriendBossTime = update.MemFriendBossTime;
				friend.MemFriendrent_ = update.MemFriendrent_;
				friend.MemIsNew = update.MemIsNew;
				friend.MemConnect = update.MemConnect;
			}
			MemFriendChanged = true;
		}

		/// <summary>
		/// The page of mail the server sent, with the mailbox total.
		/// </summary>
		public void SetMailList(uint totalcount_, List<_stMailBoxInfo> list_)
		{
			MemMailCount = (int)totalcount_;
			MemMailList.Clear();
			if (null != list_)
			{
				foreach (_stMailBoxInfo info in list_)
				{
					MemMailList.Add(new CMailData(info));
				}
			}
			MemMailChanged = true;
		}

		/// <summary>
		/// Mail that arrived: it goes on top of the list and counts in the mailbox.
		/// </summary>
		public void InsertMail(List<_stMailBoxInfo> list_)
		{
			if (null == list_)
			{
				return;
			}

			foreach (_stMailBoxInfo info in list_)
			{
				if (-1 < MemMailList.FindIndex(p => p.MemMailBoxpk == info.mailboxpk))
				{
					continue;
				}
				MemMailList.Insert(0, new CMailData(info));
				++MemMailCount;
			}
			MemMailChanged = true;
		}

		// The result that opens a reply read in CNewMassage order.
		public static RESULT_T ReadResult(CNewMassage msg_)
		{
			return (RESULT_T)(msg_ - (ushort)0);
		}

		// list_ gets the entries of a list read in CNewMassage order: a ushort count, then each entry.
		public static void ReadList<T>(CNewMassage msg_, List<T> list_, System.Func<CNewMassage, T> read_)
		{
			list_.Clear();
			ushort count = msg_ - (ushort)0;
			for (int i = 0; i < count; ++i)
			{
				list_.Add(read_(msg_));
			}
		}

		private static _stFriendRequestInfo ReadRequestInfo(CNewMassage msg_)
		{
			_stFriendRequestInfo info = new _stFriendRequestInfo();
			info.FriendRequestPK_ = msg_ - (uint)0;
			info.RequestCharPK_ = msg_ - (uint)0;
			info.ToCharPK_ = msg_ - (uint)0;
			info.RequestCharNick_ = msg_ - string.Empty;
			info.ToCharNick_ = msg_ - string.Empty;
			info.RequestCharJob_ = msg_ - (byte)0;
			info.ToCharJob_ = msg_ - (byte)0;
			info.RequestCharLevel_ = msg_ - (byte)0;
			info.ToCharLevel_ = msg_ - (byte)0;
			info.RequestTime_ = msg_ - (long)0;
			info.viewcheck_ = msg_ - (byte)0;
			return info;
		}

		private static _stFriendRecommend ReadRecommend(CNewMassage msg_)
		{
			_stFriendRecommend info = new _stFriendRecommend();
			info.nickname_ = msg_ - string.Empty;
			info.job_ = msg_ - (byte)0;
			info.level_ = msg_ - (byte)0;
			info.intime_ = msg_ - (long)0;
			info.charpk_ = msg_ - (uint)0;
			return info;
		}

		// A failed result is shown as a chat notice. True when it failed.
		public static bool Failed(RESULT_T result_)
		{
			if (RESULT_T.SUCCESS == result_)
			{
				return false;
			}
			CChatManager.GetInstance.AddNotice(COtherXMLParser.GetInstance.GetErrCodeExplain(result_));
			return true;
		}
	}
}
