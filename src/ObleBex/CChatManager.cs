/*
 * Keeps per-tab chat logs, files incoming chat packets into them and refreshes the chat UI. A
 * lazily created singleton holds one ChatBase per eChatTap slot. AddChatting writes every message
 * to the All tab and, depending on its type, a second copy to Group, Wisper or System.
 * NetRecivePacket unpacks an X2G_BD_CHAT_NTF packet and re-tags the local player's own normal
 * lines. It adds a speech bubble for normal chat in a town zone and echoes other players' lines to
 * a one-line strip when no chat panel is found. It then calls RenderChatting unless the current
 * filter suppresses the redraw.
 */
using UnityEngine;

namespace ObleBex
{
	public class CChatManager 
	{
		private eCurrentChat MemCurrentChat;
		private eChatTap MemChatTap;
		
		private static CChatManager Instance;

		/// <summary>
		/// Sized by eChatTap.EndSize, so each tab value below EndSize indexes its own log; EndSize
		/// itself is only the count.
		/// </summary>
		private ChatBase[] MemChatData = new ChatBase[(int)eChatTap.EndSize];
		public string MemLastID = string.Empty;

		/// <summary>
		/// Builds and initializes the manager on first access; once Release clears Instance, the
		/// next access creates a new manager with fresh logs.
		/// </summary>
		public static CChatManager GetInstance
		{
			get
			{
				if(null == Instance)
				{
					Instance = new CChatManager();
					Instance.Initialize();
				}
				return Instance ;
			}
		}
		
		// ChatSetting: Chat Mode Set
		public	void SetCurrentChat(eCurrentChat data)	{ MemCurrentChat = data; }
		public	eCurrentChat GetCurrentChat()			{ return MemCurrentChat; }
		public	eChatTap ChatTap
		{
			set	{ MemChatTap = value;		}
			get	{ return MemChatTap ;		}
		}

		public ChatBase GetChatData(eChatTap ChatTapNumber_)
		{
			return MemChatData[(int)ChatTapNumber_];
		}


		public	void Initialize()
		{
			// The array is reallocated here, so every slot starts null and the loop below always
			// creates a new ChatBase before calling Init.
			MemChatData = new ChatBase[(int)eChatTap.EndSize];
			MemCurrentChat = eCurrentChat.All;
			MemChatTap = eChatTap.All;

			for(int i= 0; i < MemChatData.Length; ++i)
			{
				if(null == MemChatData[i])
				{
					MemChatData[i] = new ChatBase();
				}
				MemChatData[i].Init();
			}

		}
	  
		/// <summary>
		/// Calls Release on each tab's log and then clears the static reference, so a caller still
		/// holding this object keeps an instance that GetInstance no longer returns.
		/// </summary>
		public	void Release()
		{
			for(int j= 0; j < MemChatData.Length; ++j)
			{
				MemChatData[j].Release();
			}
			Instance = null;
          
		}

		/// <summary>
		/// Adds the chatting.
		/// </summary>
		/// <param name="name_">Name_.</param>
		/// <param name="chatdata_">Chatdata_.</param>
		/// <param name="type">Type.</param>
		public void AddChatting(string name_, string chatdata_, CHAT_TYPE type)
		{
			// Every message goes to the All tab first; the switch adds a second copy only for
			// guild, whisper and notice types. Normal and own messages therefore live only in All,
			// and unlisted types add nothing more. Example: eChat_Type_MyWhisper lands in All and
			// Wisper.
			MemChatData[(int)eChatTap.All].AddChat(name_, chatdata_, (byte)type);

			switch(type)
			{
				case CHAT_TYPE.eChat_Type_Normal:
				case CHAT_TYPE.eChat_Type_Its_My:       
					break;

				case CHAT_TYPE.eChat_Type_Guild:
					MemChatData[(int)eChatTap.Group].AddChat(name_, chatdata_, (byte)type);
					break;

				case CHAT_TYPE.eChat_Type_Whisper:
				case CHAT_TYPE.eChat_Type_MyWhisper:
					MemChatData[(int)eChatTap.Wisper].AddChat(name_, chatdata_, (byte)type);
					break;

				case CHAT_TYPE.eChat_Type_Notice:
					MemChatData[(int)eChatTap.System].AddChat(name_, chatdata_, (byte)type);
					break;
			}
		}

		// Chatting Render Call
		public void RenderChatting(int type_ = 0)
		{
			// Returns without drawing when ChattingWin is not registered or not yet initialized;
			// messages are still kept in the logs by AddChatting.
			if(CNGUIMngr.GetInstance.MemGUIList.ContainsKey("ChattingWin") == false)
				return;

			if(CNGUIMngr.GetInstance.MemGUIList["ChattingWin"].MemInit == false)
				return;

			// 채팅창 갱신
			(CNGUIMngr.GetInstance.MemGUIList["ChattingWin"] as CNGUIChatPanel_New).DataUpdate();
		}

		/// <summary>
		/// The battle window wins only if it is registered and its window object is active. The
		/// NoticeWin branch is reached only when BattleNoticeWin is not registered at all, so a
		/// registered but inactive battle window shows nothing.
		/// </summary>
		public void AddNotice(string noticedata)
		{
			if(CNGUIMngr.GetInstance.MemGUIList.ContainsKey("BattleNoticeWin") == true)
			{
				if(CNGUIMngr.GetInstance.MemGUIList["BattleNoticeWin"].MemWin != null
					&& CNGUIMngr.GetInstance.MemGUIList["BattleNoticeWin"].MemWin.activeSelf == true)
				{
					AddBattleNotice(noticedata);
					return ;
				}
			}
			else
			{
				if(CNGUIMngr.GetInstance.MemGUIList.ContainsKey("NoticeWin") == true)
				{
					((CNGUIMngr.GetInstance.MemGUIList["NoticeWin"] as CNGUI_Notice)).AddNotice(noticedata, false);
				}
			}
		}

		// BattleNoticeWin 창이 열렸을 때만 쓰일 수 있다...
		public void AddBattleNotice(string noticedata)
		{
			(CNGUIMngr.GetInstance.MemGUIList["BattleNoticeWin"] as CNGUI_Notice).AddNotice(noticedata, false);
		}

		/// <summary>
		/// Writes straight to NoticeWin with the rarity flag and does no registration check, so
		/// NoticeWin must already be in MemGUIList.
		/// </summary>
		public void AddNotice(string noticedata, bool israre_)
		{
			(CNGUIMngr.GetInstance.MemGUIList["NoticeWin"] as CNGUI_Notice).AddNotice( noticedata, israre_ );
		}

		/// <summary>
		/// Returns false for any other packet type so it can be offered elsewhere; true means the
		/// packet was handled, even when chatdata is empty.
		/// </summary>
		public bool NetRecivePacket(ServerModule.CNewMassage message_)
		{
			if(PACKET.X2G_BD_CHAT_NTF != message_.MemPacket)
				return false;

			ServerNet.Protocol.Tcp.X2G_BD_CHAT_NTF content = message_.GetData<ServerNet.Protocol.Tcp.X2G_BD_CHAT_NTF>();
			for (int i = 0; i < content.chatdata.Count; i++)
			{
				_stChattingData _data = content.chatdata[i];
				
				CHAT_TYPE _type = CHAT_TYPE.eChat_Type_None;
				_type = (CHAT_TYPE)_data.type_;
			
				// The player's own normal lines are re-tagged eChat_Type_Its_My, which CChatPrefab
				// colours yellow. Own guild lines keep the guild type, the same result as the
				// final branch.
				if(_data.fromnick_ == CPlayerManager.GetInstance.MyPlayerData.MemNickName && _type == CHAT_TYPE.eChat_Type_Normal)
				{
					AddChatting("[" + _data.fromnick_ + "]", _data.chatmsg_, CHAT_TYPE.eChat_Type_Its_My);
				}
				else if(_data.fromnick_ == CPlayerManager.GetInstance.MyPlayerData.MemNickName && _type == CHAT_TYPE.eChat_Type_Guild)
				{
					AddChatting("[" + _data.fromnick_ + "]", _data.chatmsg_, CHAT_TYPE.eChat_Type_Guild);
				}
				else
				{
					AddChatting("[" + _data.fromnick_ + "]", _data.chatmsg_, _type);
				}
				
				// Bubbles appear only for normal chat while the current zone is a Town; fromid_
				// picks the world object the bubble attaches to.
				if(_type == CHAT_TYPE.eChat_Type_Normal && CMapDataManager.GetInstance.MemZone.Type == (byte)eZoneType.Town)
				{
					CspeechBubbleManager.Getinstance.AddUserSpeechBubble((ulong)_data.fromid_, _data.chatmsg_);
				}
				
				// When GetClassAtOpen returns no chat panel, lines from other players go to the
				// one-line strip as "nick : message"; the player's own lines are not echoed there.
				CNGUIChatPanel_New _p = CNGUIMngr.GetInstance.GetClassAtOpen<CNGUIChatPanel_New>("ChattingWin");
				if( _p == null )
				{
					if( _data.fromnick_ != CPlayerManager.GetInstance.MyPlayerData.MemNickName )
					{
						CUI_Chatting_OneLine _o = CNGUIMngr.GetInstance.GetClassAtOpen<CUI_Chatting_OneLine>("Chat_OneLineWin");
						if( _o != null )
						_o.RenderChatOneLine( _data.fromnick_ + " : " + _data.chatmsg_, _type );
					}
				}


				// With the Wisper filter active, normal messages are stored but skip the redraw.
				// The System filter skips the redraw for every message, and any other filter
				// redraws once per message.
				if((MemCurrentChat == eCurrentChat.Wisper) && (_type == CHAT_TYPE.eChat_Type_Normal))
					continue;
				
				// 시스템 메세지
				if(MemCurrentChat == eCurrentChat.System)
					continue;
				
				RenderChatting(0);
			}
			
			return true;
		}
	}
}
