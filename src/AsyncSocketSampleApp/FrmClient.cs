using System;
using System.Collections.Generic;
using System.Text;

using LitJson;
using ObleBex;
using ProtoBuf;
using ServerModule;
using ServerNet;
using ServerNet.Event;
using ServerNet.Impl;
using ServerNet.Protocol.Tcp;

namespace AsyncSocketSampleApp
{
	/// <summary>
	/// The client's one connection to the game server. Each request method fills its request and
	/// sends it as one CNewMassage frame (Pack). Received bytes are cut into frames on the
	/// socket's thread and queued; NetRecivePacket hands them to the current frame on the main
	/// thread. Sending may come from any thread (the heartbeat comes from Main's own).
	/// </summary>
	public class FrmClient
	{
		public enum PACKET_TYPE
		{
			PT_GAMEPACKET = (int)NetMessageProtocol.protobuf,
		}

		// Which window asked for the connected-friends list, so that its answer goes back there.
		public enum eUIConnectionFrinedState
		{
			NONE,
			UI_CHAT_WISPER,
			UI_FRIEND_BOX,
		}

		private static FrmClient MemInstance;

		public static FrmClient GetInstance
		{
			get
			{
				if (null == MemInstance)
				{
					MemInstance = new FrmClient();
				}
				return MemInstance;
			}
		}

		// A reply that comes later than this after its request opens the over-time popup.
		private static readonly TimeSpan MemOverTime = TimeSpan.FromSeconds(10);

		private IAsyncSocketClient MemClient;
		private object MemSendLock = new object();
		private List<byte> MemReceived = new List<byte>();
		private ClassQueue<CNewMassage> MemMessageQueue = new ClassQueue<CNewMassage>();
		private CNewMassage MemHeldMessage;
		private CNewMassage MemWaitingEnter;
		private int MemPacketType = (int)NetMessageProtocol.tcp_over_json;
		private List<PacketAddData> MemPacketCheck = new List<PacketAddData>();
		private CFrameBase MemBaseFrame;

		// While false, received messages wait in the queue: a frame clears it when it is about to
		// change, the next one sets it again.
		public bool MemBreakMessage = true;
		public bool MemDungeonOn = false;
		public uint MemAccountPK = 0;
		public string MemID = string.Empty;
		public eUIConnectionFrinedState MemUIConnectionFrinedState = eUIConnectionFrinedState.NONE;

		public void Initialize()
		{
			Close();
			ClearNetMessageQueue();
			MemPacketType = (int)NetMessageProtocol.tcp_over_json;
			MemBreakMessage = true;
		}

		public int GetPacketType()
		{
			return MemPacketType;
		}

		public void SetPacketType(int type_)
		{
			MemPacketType = type_;
		}

		#region connection
		public bool IsConnectGameServer()
		{
			IAsyncSocketClient client = MemClient;
			return null != client && client.IsConnected;
		}

		// Connects to the game server at ip_:port_. The frame hears of it as X2C_CONNECT_SERVER_GAME_ACK,
		// or X2C_ERR_SERVER_GAME_ACK when it fails.
		public void OnConnectGame(string ip_, ushort port_)
		{
			Close();

			AdvancedAsyncSocketClient client = new AdvancedAsyncSocketClient();
			client.OnConnect += ConnectGame;
			client.OnReceive += ReceiveGame;
			client.OnError += ErrorGame;

			lock (MemSendLock)
			{
				MemClient = client;
			}
			client.Connect(ip_, port_);
		}

		public void Close()
		{
			IAsyncSocketClient client;
			lock (MemSendLock)
			{
				client = MemClient;
				MemClient = null;
			}
			if (null != client)
			{
				client.Close();
			}

			lock (MemReceived)
			{
				MemReceived.Clear();
			}
		}

		private void ConnectGame(object sender_, AsyncSocketConnectionEventArgs e_)
		{
			if (sender_ == MemClient)
				PushLocal(PACKET.X2C_CONNECT_SERVER_GAME_ACK);
		}

		private void ErrorGame(object sender_, AsyncSocketErrorEventArgs e_)
		{
			if (sender_ == MemClient)
				PushLocal(PACKET.X2C_ERR_SERVER_GAME_ACK);
		}

		private void ReceiveGame(object sender_, AsyncSocketReceiveEventArgs e_)
		{
			if (sender_ != MemClient)
				return;

			lock (MemReceived)
			{
				MemReceived.AddRange(new ArraySegment<byte>(e_.ReceiveByte, 0, e_.ReceiveByteSize));

				CNewMassage message;
				while (null != (message = CutFrame(MemReceived)))
				{
					MemMessageQueue.Push(message);
				}
			}
		}

		// Cuts the first whole frame (its length is in the header) off the front of stream_ and decrypts it;
		// null while the frame is not all there.
		public static CNewMassage CutFrame(List<byte> stream_)
		{
			if (stream_.Count < 2)
				return null;

			int size = stream_[0] + (stream_[1] << 8) + 8;
			if (stream_.Count < size)
				return null;

			CNewMassage message = new CNewMassage();
			message.SetData(stream_.GetRange(0, size).ToArray());
			stream_.RemoveRange(0, size);
			message.Decript();
			return message;
		}

		// A message the client tells itself: the code alone, no body.
		private void PushLocal(PACKET packet_)
		{
			CNewMassage message = new CNewMassage();
			message += packet_;
			MemMessageQueue.Push(message);
		}
		#endregion

		#region receive
		public void NetRecivePacket()
		{
			CNewMassage waiting = MemWaitingEnter;
			MemWaitingEnter = null;
			while (MemBreakMessage)
			{
				CNewMassage message = MemHeldMessage ?? waiting ?? MemMessageQueue.Pop();
				if (message == waiting)
					waiting = null;
				MemHeldMessage = null;
				if (null == message)
					break;

				CFrameBase frame = CFrameManager.GetInstance.CurrentFrame;
				if (null == frame)
				{
					// Before the first frame starts, the base frame's handling is all there is.
					if (null == MemBaseFrame)
						MemBaseFrame = new CFrameBase();
					frame = MemBaseFrame;
				}

				// The messenger server's replies go to the messenger; no frame handles them.
				bool handled = CMessengerManager.GetInstance.NetRecivePacket(message) || MarketRecivePacket(message) || frame.NetRecivePacket(message);

				// A screen that stops the messages without taking this one leaves it to the next screen.
				if (false == handled && false == MemBreakMessage)
				{
					MemHeldMessage = message;
					break;
				}

				// A world entry that no screen takes waits, offered again each frame, for the next one
				// that does (the tutorial's opening battle runs between the entry and the load taking it).
				if (false == handled && PACKET.X2G_WD_WORLD_ENTER_ACK == message.MemPacket)
				{
					MemWaitingEnter = message;
					continue;
				}

				// A reply whose handler did not end its request's check ends it here.
				PacketCheckOverItmeEnd(message.MemPacket.ToString());
			}
			if (null != waiting)
				MemWaitingEnter = waiting;
		}

		public void ClearNetMessageQueue()
		{
			MemHeldMessage = null;
			MemWaitingEnter = null;
			MemMessageQueue.Clear();
		}
		#endregion

		#region request check
		// Lists every request that has a reply of the same name, to time it from send to reply.
		public void PacketAdd()
		{
			MemPacketCheck.Clear();
			foreach (string name in Enum.GetNames(typeof(PACKET)))
			{
				if (false == name.EndsWith("_REQ"))
					continue;

				string ack = name.Substring(0, name.Length - 4) + "_ACK";
				if (false == Enum.IsDefined(typeof(PACKET), ack))
					continue;

				PacketAddData data = new PacketAddData();
				data.name_.Add(name);
				data.name_.Add(ack);
				MemPacketCheck.Add(data);
			}
		}

		// type_ is 1 from the request's send until its reply.
		public void PacketCheckStart(string req_)
		{
			PacketAddData data = MemPacketCheck.Find(p => p.name_[0] == req_);
			if (null == data)
				return;

			data.type_ = 1;
			data.Time = DateTime.Now;
		}

		// Ends the check of the request answered by ack_; true when the answer came over time.
		public bool PacketCheckOverItmeEnd(string ack_)
		{
			PacketAddData data = MemPacketCheck.Find(p => p.name_[1] == ack_);
			if (null == data || 1 != data.type_)
				return false;

			data.type_ = 0;
			return MemOverTime < DateTime.Now - data.Time;
		}

		// True while req_ has been sent and its reply has not come.
		public bool IsCheckREQPacketBackUp(string req_)
		{
			PacketAddData data = MemPacketCheck.Find(p => p.name_[0] == req_);
			return null != data && 1 == data.type_;
		}

		public void OverTimePopUpOpen()
		{
			CNGUIMngr.GetInstance.CloseSmallLoad();
			CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData((int)TEXT.WARNING),
				COtherGameTextXml.GetInstance.GetGameTextData((int)TEXT.CAN_NOT_CONNECT), COtherGameTextXml.GetInstance.GetGameTextData((int)TEXT.OK));
		}

		// The error popup of a reply that failed.
		public void ErrorPopUpOpen(RESULT_T result_)
		{
			CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(result_),
				COtherGameTextXml.GetInstance.GetGameTextData(1630));
		}

		// A login reply other than success shows its error and is to go no further.
		public bool CheckLoginEff(ushort result_)
		{
			if ((ushort)RESULT_T.SUCCESS == result_)
				return true;

			CNGUIMngr.GetInstance.CloseSmallLoad();
			ErrorPopUpOpen((RESULT_T)result_);
			return false;
		}
		#endregion

		#region send
		// data_ written as the current packet type says. Its reply is not timed: the caller starts
		// that check if it wants one.
		public void SendGamePacket<T>(PACKET packet_, T data_)
		{
			Send(Pack(packet_, data_, (NetMessageProtocol)MemPacketType));
		}

		// A whole frame for packet_: data_ written as protocol_ says, behind its length, then encrypted.
		public static CNewMassage Pack<T>(PACKET packet_, T data_, NetMessageProtocol protocol_)
		{
			byte[] payload;
			if (NetMessageProtocol.tcp_over_json == protocol_)
			{
				payload = Encoding.UTF8.GetBytes(JsonMapper.ToJson(data_));
			}
			else
			{
				System.IO.MemoryStream stream = new System.IO.MemoryStream();
				Serializer.Serialize(stream, data_);
				payload = stream.ToArray();
			}

			CNewMassage message = new CNewMassage();
			message += packet_;
			message += payload;
			message.Encript();
			return message;
		}

		private void SendRequest<T>(PACKET packet_, T data_)
		{
			SendGamePacket(packet_, data_);
			PacketCheckStart(packet_.ToString());
		}

		// A request no struct is declared for: its code, then each value as CNewMassage's operators
		// write it (strings as Text gives them).
		private CNewMassage Raw(PACKET packet_)
		{
			CNewMassage message = new CNewMassage();
			message += packet_;
			return message;
		}

		private void SendRaw(CNewMassage message_)
		{
			message_.Encript();
			Send(message_);
			PacketCheckStart(message_.MemPacket.ToString());
		}

		// UTF-16 behind its length, which CNewMassage's string operator reads back.
		private static byte[] Text(string text_)
		{
			return Encoding.Unicode.GetBytes(null == text_ ? string.Empty : text_);
		}

		private void Send(CNewMassage message_)
		{
			lock (MemSendLock)
			{
				if (null != MemClient && MemClient.IsConnected)
				{
					MemClient.Send(message_.m_buffer);
				}
			}
		}

		public void SEND_X2G_SERVER_HEARTBEAT_REQ()
		{
			if (false == IsConnectGameServer())
				return;

			X2G_SERVER_HEARTBEAT_REQ packet = new X2G_SERVER_HEARTBEAT_REQ();
			packet.Initialize();
			SendGamePacket(PACKET.X2G_SERVER_HEARTBEAT_REQ, packet);
		}
		#endregion

		#region account, characters, world
		public void SEND_X2G_AC_LOGIN_REQ(string id_, string password_, string clientcode_, byte type_)
		{
			MemID = id_;
			SendRaw(Raw(PACKET.X2G_AC_LOGIN_REQ) + Text(id_) + Text(password_) + Text(clientcode_) + type_);
		}

		public void SEND_X2G_AC_INTERLOCK_REQ(string id_, byte type_, byte state_)
		{
			SendRaw(Raw(PACKET.X2G_AC_INTERLOCK_REQ) + Text(id_) + type_ + state_);
		}

		public void OnLoadAllChar()
		{
			SendRaw(Raw(PACKET.X2G_CH_LOAD_ALL_CHAR_REQ) + MemAccountPK);
		}

		public void OnDupNickChek(string nickname_)
		{
			X2G_CH_CHECK_NICK_DUPLICATE_REQ packet = new X2G_CH_CHECK_NICK_DUPLICATE_REQ();
			packet.Initialize();
			packet.nickname = nickname_;
			SendRequest(PACKET.X2G_CH_CHECK_NICK_DUPLICATE_REQ, packet);
		}

		public void CheckRecommendNick(string nickname_)
		{
			X2G_CHECK_RECOMMENDER_NICK_REQ packet = new X2G_CHECK_RECOMMENDER_NICK_REQ();
			packet.Initialize();
			packet.recommendernick = nickname_;
			SendRequest(PACKET.X2G_CHECK_RECOMMENDER_NICK_REQ, packet);
		}

		public void OnCreateChar(_stCreateCharInfo info_, string recommendernick_ = "")
		{
			X2G_CH_CREATE_CHAR_REQ packet = new X2G_CH_CREATE_CHAR_REQ();
			packet.Initialize();
			packet.platform = (byte)UnityEngine.Application.platform;
			packet.charinfo.Add(info_);
			packet.recommendernick = recommendernick_;
			SendRequest(PACKET.X2G_CH_CREATE_CHAR_REQ, packet);
		}

		// type_ 1 enters again the world the character is in, 0 enters it after a character load.
		public void OnWorldEnter(byte type_)
		{
			SendRaw(Raw(PACKET.X2G_WD_WORLD_ENTER_REQ) + type_);
		}

		public void OnWorldLeave()
		{
			X2G_WD_WORLD_LEAVE_REQ packet = new X2G_WD_WORLD_LEAVE_REQ();
			packet.Initialize();
			SendRequest(PACKET.X2G_WD_WORLD_LEAVE_REQ, packet);
		}

		public void OnAddMyChar(byte code_)
		{
			X2G_WD_ADD_MYCHAR_REQ packet = new X2G_WD_ADD_MYCHAR_REQ();
			packet.Initialize();
			packet.code = code_;
			SendRequest(PACKET.X2G_WD_ADD_MYCHAR_REQ, packet);
		}

		public void OnChangeMyChar(byte charcode_)
		{
			X2G_WD_CHANGEMYCHAR_REQ packet = new X2G_WD_CHANGEMYCHAR_REQ();
			packet.Initialize();
			packet.charcode = charcode_;
			SendRequest(PACKET.X2G_WD_CHANGEMYCHAR_REQ, packet);
		}

		public void TutorialSendState(byte state_)
		{
			X2G_TUTORIALEND_REQ packet = new X2G_TUTORIALEND_REQ();
			packet.Initialize();
			packet.state_ = state_;
			SendRequest(PACKET.X2G_TUTORIALEND_REQ, packet);
		}

		public void StarReview(byte review_)
		{
			X2G_REVIEW_UPDATE_REQ packet = new X2G_REVIEW_UPDATE_REQ();
			packet.Initialize();
			packet.review = review_;
			SendRequest(PACKET.X2G_REVIEW_UPDATE_REQ, packet);
		}

		public void UserLevelCheck(string nick_)
		{
			X2G_UR_USER_LEVEL_REQ packet = new X2G_UR_USER_LEVEL_REQ();
			packet.Initialize();
			packet.nick = nick_;
			SendRequest(PACKET.X2G_UR_USER_LEVEL_REQ, packet);
		}

		public void OnChattingMessage(byte type_, string chatmsg_)
		{
			X2G_BD_CHAT_REQ packet = new X2G_BD_CHAT_REQ();
			packet.Initialize();
			packet.type = type_;
			packet.chatmsg = chatmsg_;
			SendRequest(PACKET.X2G_BD_CHAT_REQ, packet);
		}

		public void OnSendEventList()
		{
			X2G_ET_EVENT_LIST_REQ packet = new X2G_ET_EVENT_LIST_REQ();
			packet.Initialize();
			SendRequest(PACKET.X2G_ET_EVENT_LIST_REQ, packet);
		}

		public void SEND_X2G_EVENT_REWARD_COMPENSATE_REQ(uint eventpk_, byte eventtype_, uint code_)
		{
			X2G_EVENT_REWARD_COMPENSATE_REQ packet = new X2G_EVENT_REWARD_COMPENSATE_REQ();
			packet.Initialize();
			packet.eventPk = eventpk_;
			packet.eventType = eventtype_;
			packet.code = code_;
			SendRequest(PACKET.X2G_EVENT_REWARD_COMPENSATE_REQ, packet);
		}

		public void OnSendSpesialRewardCompensate(ulong pk_)
		{
			X2G_SR_SPESIAL_REWARD_COMPENSATE_REQ packet = new X2G_SR_SPESIAL_REWARD_COMPENSATE_REQ();
			packet.Initialize();
			packet.pk = pk_;
			SendRequest(PACKET.X2G_SR_SPESIAL_REWARD_COMPENSATE_REQ, packet);
		}

		public void GetAchievementSuccessItem(ulong pk_)
		{
			X2G_AC_CHAR_ACHIEVEMENT_REWARD_REQ packet = new X2G_AC_CHAR_ACHIEVEMENT_REWARD_REQ();
			packet.Initialize();
			packet.achievementPK = pk_;
			SendRequest(PACKET.X2G_AC_CHAR_ACHIEVEMENT_REWARD_REQ, packet);
		}

		public void SEND_X2G_TL_TITLE_COMPENSATE_REQ(ulong pk_)
		{
			X2G_TL_TITLE_COMPENSATE_REQ packet = new X2G_TL_TITLE_COMPENSATE_REQ();
			packet.Initialize();
			packet.pk = pk_;
			SendRequest(PACKET.X2G_TL_TITLE_COMPENSATE_REQ, packet);
		}

		public void SEND_X2G_TL_TITLE_EQUIP_REQ(ulong pk_)
		{
			X2G_TL_TITLE_EQUIP_REQ packet = new X2G_TL_TITLE_EQUIP_REQ();
			packet.Initialize();
			packet.pk = pk_;
			SendRequest(PACKET.X2G_TL_TITLE_EQUIP_REQ, packet);
		}

		public void OnRewardQuest(ushort questcode_, byte order_)
		{
			X2G_QT_CHAR_QUEST_REWARD_REQ packet = new X2G_QT_CHAR_QUEST_REWARD_REQ();
			packet.Initialize();
			packet.questcode = questcode_;
			packet.order = order_;
			SendRequest(PACKET.X2G_QT_CHAR_QUEST_REWARD_REQ, packet);
		}
		#endregion

		#region items and shop
		public void SendBuyItem(ushort shopcode_, byte count_)
		{
			SendRaw(Raw(PACKET.X2G_IT_BUY_ITEMORCARD_REQ) + shopcode_ + count_);
		}

		public void OnSellItem(_stSellItemReq[] items_)
		{
			X2G_IT_SELL_ITEM_REQ packet = new X2G_IT_SELL_ITEM_REQ();
			packet.Initialize();
			packet.itemsell.AddRange(items_);
			SendRequest(PACKET.X2G_IT_SELL_ITEM_REQ, packet);
		}

		// type_ 1 equips, other values as the server reads them; part_ is the slot.
		public void EquipChangeTypeTwo(byte type_, uint pk_, byte part_, uint index_)
		{
			X2G_IT_EQUIP_UPDATE_REQ packet = new X2G_IT_EQUIP_UPDATE_REQ();
			packet.Initialize();
			packet.type_ = type_;
			packet.pk_ = pk_;
			packet.equippart_ = part_;
			packet.itemindex_ = index_;
			SendRequest(PACKET.X2G_IT_EQUIP_UPDATE_REQ, packet);
		}

		public void OnRepairItem(uint itemindex_)
		{
			X2G_IT_REPAIR_REQ packet = new X2G_IT_REPAIR_REQ();
			packet.Initialize();
			packet.repairitem = itemindex_;
			SendRequest(PACKET.X2G_IT_REPAIR_REQ, packet);
		}

		// stone_ is the smelting kind (with or without a stone), double_ 1 for a double try.
		public void OnSmeltItem(int stone_, uint itemindex_, uint failcount_, uint stonefailcount_, byte double_)
		{
			X2G_IT_ENCHANT_TRY_REQ packet = new X2G_IT_ENCHANT_TRY_REQ();
			packet.Initialize();
			packet.enchantston_check = (byte)stone_;
			packet.enchantitem = itemindex_;
			packet.failcount = failcount_;
			packet.failcount2 = stonefailcount_;
			packet.double_enchant_check = double_;
			SendRequest(PACKET.X2G_IT_ENCHANT_TRY_REQ, packet);
		}

		public void SendItemEnchantCost(uint itemindex_)
		{
			SendRaw(Raw(PACKET.X2G_IT_ENCHANT_COST_REQ) + itemindex_);
		}

		public void SendItemCombine(uint itemindex_, byte usecount_)
		{
			X2G_IT_ITEM_COMBINE_REQ packet = new X2G_IT_ITEM_COMBINE_REQ();
			packet.Initialize();
			packet.itemindex = itemindex_;
			packet.usecount = usecount_;
			SendRequest(PACKET.X2G_IT_ITEM_COMBINE_REQ, packet);
		}

		public void OnDecompositionItem(uint charpk_, uint itemindex_)
		{
			X2G_IT_DECOMPOSITION_TRY_REQ packet = new X2G_IT_DECOMPOSITION_TRY_REQ();
			packet.Initialize();
			packet.charpk = charpk_;
			packet.itemindex = itemindex_;
			SendRequest(PACKET.X2G_IT_DECOMPOSITION_TRY_REQ, packet);
		}

		public void ItemOptionReset(byte grade_, uint itemindex_)
		{
			X2G_IT_OPTIONRESET_REQ packet = new X2G_IT_OPTIONRESET_REQ();
			packet.Initialize();
			packet.grade_check = grade_;
			packet.option_resetitem = itemindex_;
			SendRequest(PACKET.X2G_IT_OPTIONRESET_REQ, packet);
		}

		public void ItemOptionAdd(byte grade_, uint itemindex_, uint materialindex_)
		{
			X2G_IT_OPTIONUPGRADE_REQ packet = new X2G_IT_OPTIONUPGRADE_REQ();
			packet.Initialize();
			packet.grade_check = grade_;
			packet.option_upgradeitem = itemindex_;
			packet.option_upgradematerial = materialindex_;
			SendRequest(PACKET.X2G_IT_OPTIONUPGRADE_REQ, packet);
		}

		public void OnGachaSystem_Item(uint charpk_, ushort code_)
		{
			SendRaw(Raw(PACKET.X2G_IT_GACHA_TRY_REQ) + charpk_ + code_);
		}

		public void OnGachaSystem_Card(uint charpk_, ushort code_)
		{
			SendRaw(Raw(PACKET.X2G_CARD_GACHA_TRY_REQ) + charpk_ + code_);
		}
		#endregion

		#region soldier cards
		public void OnCombineCard(uint charpk_, byte type_, uint leftpk_, uint rightpk_)
		{
			X2G_CARD_COMBINATION_TRY_REQ packet = new X2G_CARD_COMBINATION_TRY_REQ();
			packet.Initialize();
			packet.charpk = charpk_;
			packet.combinationtype = type_;
			packet.left_combinationcardpk = leftpk_;
			packet.right_combinationcardpk = rightpk_;
			SendRequest(PACKET.X2G_CARD_COMBINATION_TRY_REQ, packet);
		}

		public void OnOverCard(uint maincardpk_, uint partcardpk_)
		{
			X2G_WD_OVERLIMIT_CARD_REQ packet = new X2G_WD_OVERLIMIT_CARD_REQ();
			packet.Initialize();
			packet.maincardpk = maincardpk_;
			packet.partcardpk = partcardpk_;
			SendRequest(PACKET.X2G_WD_OVERLIMIT_CARD_REQ, packet);
		}

		public void OnResolveCard(uint charpk_, uint pk_)
		{
			X2G_CARD_DECOMPOSITION_TRY_REQ packet = new X2G_CARD_DECOMPOSITION_TRY_REQ();
			packet.Initialize();
			packet.charpk = charpk_;
			packet.pk_ = pk_;
			SendRequest(PACKET.X2G_CARD_DECOMPOSITION_TRY_REQ, packet);
		}

		public void SendCardEnchant(uint enchantpk_, uint materialpk_)
		{
			X2G_CARD_ENCHANT_TRY_REQ packet = new X2G_CARD_ENCHANT_TRY_REQ();
			packet.Initialize();
			packet.enchantmerpk = enchantpk_;
			packet.meterialmerpk = materialpk_;
			SendRequest(PACKET.X2G_CARD_ENCHANT_TRY_REQ, packet);
		}

		// index_, the soul ore's own slot, has no field in the request.
		public void SoulOreLevelUp(uint pk_, byte count_, uint index_)
		{
			X2G_CARD_USE_SOULSTONE_EXP_UP_REQ packet = new X2G_CARD_USE_SOULSTONE_EXP_UP_REQ();
			packet.Initialize();
			packet.pk_ = pk_;
			packet.stonecount = count_;
			SendRequest(PACKET.X2G_CARD_USE_SOULSTONE_EXP_UP_REQ, packet);
		}

		// The request carries no card pack: the server picks it.
		public void OnSendRevivalCard(byte cardpackcode_)
		{
			X2G_IT_REVIVALCARD_REQ packet = new X2G_IT_REVIVALCARD_REQ();
			packet.Initialize();
			SendRequest(PACKET.X2G_IT_REVIVALCARD_REQ, packet);
		}
		#endregion

		#region market
		public void MarketMyList()
		{
			X2G_IT_EXCHANGE_MY_SALE_LIST_REQ packet = new X2G_IT_EXCHANGE_MY_SALE_LIST_REQ();
			packet.Initialize();
			SendRequest(PACKET.X2G_IT_EXCHANGE_MY_SALE_LIST_REQ, packet);
		}

		public void MarketSearch(uint job_, byte type_, byte rank_, byte option_, byte enchant_)
		{
			SendRaw(Raw(PACKET.X2G_IT_EXCHANGE_ITEM_SEARCH_REQ) + job_ + type_ + rank_ + option_ + enchant_);
		}

		public void MarketItemPrice(byte itemcode_, byte job_, byte grade_, byte rank_, byte enchant_)
		{
			SendRaw(Raw(PACKET.X2G_IT_EXCHANGE_HIGH_LOW_PRICE_REQ) + itemcode_ + job_ + grade_ + rank_ + enchant_);
		}

		public void MarketRegister(uint itemindex_, uint saleprice_, uint charge_)
		{
			MemMarketItemIndex = itemindex_;
			SendRaw(Raw(PACKET.X2G_IT_EXCHANGE_SALE_REGISTRATION_REQ) + itemindex_ + saleprice_ + charge_);
		}

		public void MarketItemBuy(uint exchangepk_, uint saleprice_)
		{
			SendRaw(Raw(PACKET.X2G_IT_EXCHANGE_BUY_ITEM_REQ) + exchangepk_ + saleprice_);
		}

		public void MarketSaleCancel(uint exchangepk_)
		{
			SendRaw(Raw(PACKET.X2G_IT_EXCHANGE_SALE_CANCEL_REQ) + exchangepk_);
		}

		public void MarketMyItemRecieve(uint exchangepk_, byte salestate_)
		{
			SendRaw(Raw(PACKET.X2G_IT_EXCHANGE_RECEIPT_ITEM_REQ) + exchangepk_ + salestate_);
		}

		// Asks whether sales have ended since the player last knew.
		public void MarketTimeEndCheck()
		{
			SendRaw(Raw(PACKET.X2G_IT_EXCHANGE_KNOW_CHECK_REQ));
		}

		// The item of the registration on its way: it leaves the bag when the server takes it.
		private uint MemMarketItemIndex;

		// The exchange's replies, each with the sale list's body, go to its window while it is shown.
		// A price reply lists the low and the high price; a search reply holds every hit.
		private bool MarketRecivePacket(CNewMassage message_)
		{
			switch (message_.MemPacket)
			{
				case PACKET.X2G_IT_EXCHANGE_MY_SALE_LIST_ACK:
				case PACKET.X2G_IT_EXCHANGE_ITEM_SEARCH_ACK:
				case PACKET.X2G_IT_EXCHANGE_HIGH_LOW_PRICE_ACK:
				case PACKET.X2G_IT_EXCHANGE_SALE_REGISTRATION_ACK:
				case PACKET.X2G_IT_EXCHANGE_BUY_ITEM_ACK:
				case PACKET.X2G_IT_EXCHANGE_SALE_CANCEL_ACK:
				case PACKET.X2G_IT_EXCHANGE_RECEIPT_ITEM_ACK:
				case PACKET.X2G_IT_EXCHANGE_KNOW_CHECK_ACK:
					break;
				default:
					return false;
			}

			CGUIExChange exchange = CNGUIMngr.GetInstance.GetClassAtOpen<CGUIExChange>("ExChangeWin");
			CGUIExChange_Popup popup = CNGUIMngr.GetInstance.GetClassAtOpen<CGUIExChange_Popup>("ExChange_PopupWin");
			if (null == exchange || null == popup)
				return false;

			X2G_IT_EXCHANGE_MY_SALE_LIST_ACK ack = message_.GetData<X2G_IT_EXCHANGE_MY_SALE_LIST_ACK>();
			if (RESULT_T.SUCCESS != ack.result)
			{
				CNGUIMngr.GetInstance.CloseSmallLoad();
				CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, COtherGameTextXml.GetInstance.GetGameTextData(1662),
					COtherXMLParser.GetInstance.GetErrCodeExplain(ack.result), COtherGameTextXml.GetInstance.GetGameTextData(1533));
				return true;
			}

			switch (message_.MemPacket)
			{
				case PACKET.X2G_IT_EXCHANGE_MY_SALE_LIST_ACK:
					exchange.ReceiveData(ack.iteminfo);
					break;
				case PACKET.X2G_IT_EXCHANGE_ITEM_SEARCH_ACK:
					// The window takes the hits in batches of 20, each with the count of all.
					for (int i = 0; 0 == i || i < ack.iteminfo.Count; i += 20)
						exchange.ReceiveSearchData(ack.iteminfo.GetRange(i, Math.Min(20, ack.iteminfo.Count - i)), (ushort)ack.iteminfo.Count);
					break;
				case PACKET.X2G_IT_EXCHANGE_HIGH_LOW_PRICE_ACK:
					exchange.SendItemData(ack.iteminfo[0].saleprice_, ack.iteminfo[ack.iteminfo.Count - 1].saleprice_);
					break;
				case PACKET.X2G_IT_EXCHANGE_SALE_REGISTRATION_ACK:
					CInventoryManager.GetInstance.MemInven.DeleteItem(MemMarketItemIndex);
					popup.ReceiveRegister();
					break;
				case PACKET.X2G_IT_EXCHANGE_BUY_ITEM_ACK:
					popup.ReceiveItemBuy();
					break;
				case PACKET.X2G_IT_EXCHANGE_SALE_CANCEL_ACK:
				case PACKET.X2G_IT_EXCHANGE_RECEIPT_ITEM_ACK:
					exchange.REQSaleDataList();
					break;
			}
			return true;
		}
		#endregion

		#region dungeons, rank battle
		public void OnSendCreateDungeon(uint zonecode_)
		{
			X2G_WD_CREATEDUNGEON_REQ packet = new X2G_WD_CREATEDUNGEON_REQ();
			packet.Initialize();
			packet.zonecode = zonecode_;
			SendRequest(PACKET.X2G_WD_CREATEDUNGEON_REQ, packet);
		}

		public void OnCreateTownOfGhostsDG(ushort floor_)
		{
			X2G_WD_INFINITY_CREATEDUNGEON_REQ packet = new X2G_WD_INFINITY_CREATEDUNGEON_REQ();
			packet.Initialize();
			packet.dungeonfloor = floor_;
			SendRequest(PACKET.X2G_WD_INFINITY_CREATEDUNGEON_REQ, packet);
		}

		// box_ is the reward box the player opened.
		public void OnSendDungeonOut(byte box_)
		{
			SendRaw(Raw(PACKET.X2G_WD_DUNGEONOUT_REQ) + box_);
		}

		// The drop code goes in the request's list; the request has no slot field.
		public void SendBattleReward(ushort dropcode_, OBJECTSLOT_TYPE slot_)
		{
			X2G_BT_REWARD_REQ packet = new X2G_BT_REWARD_REQ();
			packet.Initialize();
			packet.dropcode.Add(dropcode_);
			SendRequest(PACKET.X2G_BT_REWARD_REQ, packet);
		}

		public void SEND_X2G_BT_SWEEP_REQ(uint zonecode_, byte sweepcount_, int successratio_)
		{
			X2G_BT_SWEEP_REQ packet = new X2G_BT_SWEEP_REQ();
			packet.Initialize();
			packet.zonecode = zonecode_;
			packet.sweepCount = sweepcount_;
			packet.successRatio = successratio_;
			SendRequest(PACKET.X2G_BT_SWEEP_REQ, packet);
		}

		public void SEND_X2G_CHAR_DUNGEON_DEATH_REQ()
		{
			SendRaw(Raw(PACKET.X2G_CHAR_DUNGEON_DEATH_REQ));
		}

		public void OnBattleOption(int battleoption_)
		{
			X2G_WD_BATTLEOPTION_REQ packet = new X2G_WD_BATTLEOPTION_REQ();
			packet.Initialize();
			packet.battleoption = battleoption_;
			SendRequest(PACKET.X2G_WD_BATTLEOPTION_REQ, packet);
		}

		public void OnSendRandomBuff(byte savetype_)
		{
			X2G_WD_RANDOMBUFFINFO_REQ packet = new X2G_WD_RANDOMBUFFINFO_REQ();
			packet.Initialize();
			packet.savetype = savetype_;
			SendRequest(PACKET.X2G_WD_RANDOMBUFFINFO_REQ, packet);
		}

		// type_ 1 matches a new rival, 2 the one revengepk_ names.
		public void MatchingRankBattle(byte type_, long revengepk_)
		{
			X2G_VS_CHAR_RANK_MATCH_REQ packet = new X2G_VS_CHAR_RANK_MATCH_REQ();
			packet.Initialize();
			packet.type_ = type_;
			packet.revengepk_ = revengepk_;
			SendRequest(PACKET.X2G_VS_CHAR_RANK_MATCH_REQ, packet);
		}

		public void RankBattleEnter(byte type_)
		{
			X2G_VS_CHAR_RANK_BATTLE_IN_OUT_REQ packet = new X2G_VS_CHAR_RANK_BATTLE_IN_OUT_REQ();
			packet.Initialize();
			packet.type = type_;
			SendRequest(PACKET.X2G_VS_CHAR_RANK_BATTLE_IN_OUT_REQ, packet);
		}

		public void SendBattleResult(byte result_, byte bonus_)
		{
			X2G_VS_CHAR_RANK_MATCH_RESULT_REQ packet = new X2G_VS_CHAR_RANK_MATCH_RESULT_REQ();
			packet.Initialize();
			packet.result_ = result_;
			packet.bonus_ = bonus_;
			SendRequest(PACKET.X2G_VS_CHAR_RANK_MATCH_RESULT_REQ, packet);
		}

		public void RankBattleRewardREQ()
		{
			X2G_VS_CHAR_RANK_BATTLE_REWARD_REQ packet = new X2G_VS_CHAR_RANK_BATTLE_REWARD_REQ();
			packet.Initialize();
			SendRequest(PACKET.X2G_VS_CHAR_RANK_BATTLE_REWARD_REQ, packet);
		}

		public void RankingServerCheck()
		{
			X2G_VS_CHAR_RANK_BATTLE_CHECK_IN_REQ packet = new X2G_VS_CHAR_RANK_BATTLE_CHECK_IN_REQ();
			packet.Initialize();
			SendRequest(PACKET.X2G_VS_CHAR_RANK_BATTLE_CHECK_IN_REQ, packet);
		}
		#endregion

		#region world boss
		public void OnWorldBossList()
		{
			SendRaw(Raw(PACKET.MS2_BOSSROOMLIST_INFO_REQ));
		}

		public void OnCreateWorldBoss()
		{
			SendRaw(Raw(PACKET.MS2_CREATE_BOSS_ROOM_REQ));
		}

		public void OnCheckIsMyBossRoom()
		{
			SendRaw(Raw(PACKET.MS2_CHK_ISMYBOSSROOM_REQ));
		}

		// ownerpk_ names the boss room by the character that owns it.
		public void OnEnterCheckWorldBoss(uint ownerpk_, int battleoption_, uint friendpk1_, uint friendpk2_)
		{
			SendRaw(Raw(PACKET.MS2_CHK_BOSSROOM_REQ) + ownerpk_ + battleoption_ + friendpk1_ + friendpk2_);
		}

		public void OnEnterWorldBoss(uint ownerpk_)
		{
			SendRaw(Raw(PACKET.MS2_ENTER_BOSSROOM_REQ) + ownerpk_);
		}

		public void OnWorldBossRoom(uint ownerpk_, int damage_)
		{
			SendRaw(Raw(PACKET.MS2_ATTACK_BOSS_ROOM_REQ) + ownerpk_ + damage_);
		}

		public void OnRequestWorldBossDamageinfo(uint ownerpk_)
		{
			SendRaw(Raw(PACKET.MS2_BOSSROOM_DAMAGEINFO_REQ) + ownerpk_);
		}

		public void SEND_MS2_FINISH_BOSS_ROOM_REQ(uint ownerpk_)
		{
			SendRaw(Raw(PACKET.MS2_FINISH_BOSS_ROOM_REQ) + ownerpk_);
		}

		public void OnOutWorldBoss(uint ownerpk_)
		{
			MS2_OUT_BOSSROOM_REQ packet = new MS2_OUT_BOSSROOM_REQ();
			packet.Initialize();
			packet.charpkofbossowner = ownerpk_;
			SendRequest(PACKET.MS2_OUT_BOSSROOM_REQ, packet);
		}

		// id_ is the boss room's serial, which the reward list gives.
		public void OnWorldBossReward(long id_)
		{
			SendRaw(Raw(PACKET.MS2_BOSS_ROOM_REWARD_REQ) + id_);
		}
		#endregion

		#region friends, mercenary rental
		public void SendRecommendFriendList()
		{
			SendRaw(Raw(PACKET.MS2_FR_FRIEND_RECOMMEND_LIST_REQ));
		}

		public void SendSearchNickName(string nick_)
		{
			SendRaw(Raw(PACKET.MS2_FR_FRIEND_NICK_CHECK_REQ) + Text(nick_));
		}

		public void SendAskFriend(string nick_)
		{
			SendRaw(Raw(PACKET.MS2_FR_FRIEND_REQUEST_INSERT_REQ) + Text(nick_));
		}

		public void SendRequestAccept(uint charpk_)
		{
			SendRaw(Raw(PACKET.MS2_FR_FRIEND_REQUEST_ACCEPT_REQ) + charpk_);
		}

		public void SendRequestDelete(uint charpk_)
		{
			SendRaw(Raw(PACKET.MS2_FR_FRIEND_REQUEST_DELETE_REQ) + charpk_);
		}

		public void SendDestroyFriend(uint friendpk_)
		{
			MS2_FR_FRIEND_DELETE_REQ packet = new MS2_FR_FRIEND_DELETE_REQ();
			packet.Initialize();
			packet.friendpk_ = friendpk_;
			SendRequest(PACKET.MS2_FR_FRIEND_DELETE_REQ, packet);
		}

		// type_ names the list whose new entries the player has now seen.
		public void SendViewCheck(byte type_)
		{
			SendRaw(Raw(PACKET.MS2_FR_FRIEND_VIEW_CHECK_REQ) + type_);
		}

		// The honor point gift to a friend goes by mail.
		public void SendPoint(uint friendpk_)
		{
			MS2_ML_MAILBOX_INSERT_HONORPOINT_REQ packet = new MS2_ML_MAILBOX_INSERT_HONORPOINT_REQ();
			packet.Initialize();
			packet.friendpk = friendpk_;
			SendRequest(PACKET.MS2_ML_MAILBOX_INSERT_HONORPOINT_REQ, packet);
		}

		public void OnSendConnectingFriend(eUIConnectionFrinedState state_)
		{
			MemUIConnectionFrinedState = state_;
			SendRaw(Raw(PACKET.MS2_FR_CONNECTING_FRIEND_REQ));
		}

		public void OnChattingMessage_Wisper(string nick_, string chatmsg_)
		{
			SendRaw(Raw(PACKET.MS2_FR_FRIEND_WHISPER_REQ) + Text(nick_) + Text(chatmsg_));
		}

		public void CallRecommendList()
		{
			X2G_RECOMMENDER_TAB_REQ packet = new X2G_RECOMMENDER_TAB_REQ();
			packet.Initialize();
			SendRequest(PACKET.X2G_RECOMMENDER_TAB_REQ, packet);
		}

		public void SendRecommedReward(byte count_)
		{
			X2G_RECOMMENDER_REWARD_REQ packet = new X2G_RECOMMENDER_REWARD_REQ();
			packet.Initialize();
			packet.count = count_;
			SendRequest(PACKET.X2G_RECOMMENDER_REWARD_REQ, packet);
		}

		// Asks for the mercenaries of every friend in the list.
		public void OnSendRequestFriendMercenary()
		{
			X2G_FR_MERCENARY_REQ packet = new X2G_FR_MERCENARY_REQ();
			packet.Initialize();
			foreach (CMyFriendData friend in CMessengerManager.GetInstance.MemFriendList)
			{
				_stFriendMercenaryRequest request = new _stFriendMercenaryRequest();
				request.friendcharpk = friend.MemFriendCharpk;
				packet.vecFMR.Add(request);
			}
			SendRequest(PACKET.X2G_FR_MERCENARY_REQ, packet);
		}

		// type_ (1 dungeon, 2 world boss) has no field in the request.
		public void OnSendPrepareFriendMercenary(byte type_, _stFriendBattlePrepareRequest[] requests_)
		{
			X2G_FR_BATTLE_PREPARE_REQ packet = new X2G_FR_BATTLE_PREPARE_REQ();
			packet.Initialize();
			packet.vecFBPR.AddRange(requests_);
			SendRequest(PACKET.X2G_FR_BATTLE_PREPARE_REQ, packet);
		}

		// Rents the chosen friend's mercenary.
		public void RentalSoldier(uint friendpk_)
		{
			MS2_IT_SET_RENT_REQ packet = new MS2_IT_SET_RENT_REQ();
			packet.Initialize();
			packet.friendpk = friendpk_;
			SendRequest(PACKET.MS2_IT_SET_RENT_REQ, packet);
		}

		// Rents a mercenary of the game's own virtual friends.
		public void RentalSoldier()
		{
			X2G_FR_NPC_RENT_REQ packet = new X2G_FR_NPC_RENT_REQ();
			packet.Initialize();
			SendRequest(PACKET.X2G_FR_NPC_RENT_REQ, packet);
		}
		#endregion

		#region mail
		public void SendMailListLoad(byte page_)
		{
			MS2_ML_MAILBOX_LIST_REQ packet = new MS2_ML_MAILBOX_LIST_REQ();
			packet.Initialize();
			packet.page = page_;
			SendRequest(PACKET.MS2_ML_MAILBOX_LIST_REQ, packet);
		}

		public void ViewMail()
		{
			MS2_ML_MAILBOX_VIEW_CHECK_REQ packet = new MS2_ML_MAILBOX_VIEW_CHECK_REQ();
			packet.Initialize();
			SendRequest(PACKET.MS2_ML_MAILBOX_VIEW_CHECK_REQ, packet);
		}

		public void RecieveMailTwo(long mailpk_)
		{
			X2G_NEW_MAILBOX_RECEIPT_REQ packet = new X2G_NEW_MAILBOX_RECEIPT_REQ();
			packet.Initialize();
			packet.pk = mailpk_;
			SendRequest(PACKET.X2G_NEW_MAILBOX_RECEIPT_REQ, packet);
		}
		#endregion

		#region requests
		public void RequestInfoUpdate()
		{
			SendRaw(Raw(PACKET.MS2_RE_USER_REQUEST_REFRESH_REQ));
		}

		public void RequestMixInfoUpdate()
		{
			SendRaw(Raw(PACKET.MS2_RE_MIX_REQUEST_REFRESH_REQ));
		}

		public void SEND_X2G_REQUEST_COMPLETE_COUNT_REQ()
		{
			SendRaw(Raw(PACKET.X2G_REQUEST_COMPLETE_COUNT_REQ));
		}

		// type_ names the kind of request rewarded, pk_ the request.
		public void RequestReward(byte type_, long pk_)
		{
			SendRaw(Raw(PACKET.MS2_RE_REQUEST_REWARD_REQ) + type_ + pk_);
		}

		public void NormalRequestCarryOut(long friendrequestpk_)
		{
			MS2_RE_NORMAL_REQUEST_CALL_REQ packet = new MS2_RE_NORMAL_REQUEST_CALL_REQ();
			packet.Initialize();
			packet.FriendRequestPK = friendrequestpk_;
			SendRequest(PACKET.MS2_RE_NORMAL_REQUEST_CALL_REQ, packet);
		}

		public void HiddenRequestCarryOut(long friendrequestpk_)
		{
			MS2_RE_HIDDEN_REQUEST_CALL_REQ packet = new MS2_RE_HIDDEN_REQUEST_CALL_REQ();
			packet.Initialize();
			packet.FriendRequestPK = friendrequestpk_;
			SendRequest(PACKET.MS2_RE_HIDDEN_REQUEST_CALL_REQ, packet);
		}

		public void HiddenRequestRegister(uint itemindex_)
		{
			MS2_RE_HIDDEN_REQUEST_INSERT_REQ packet = new MS2_RE_HIDDEN_REQUEST_INSERT_REQ();
			packet.Initialize();
			packet.Itemindex = itemindex_;
			SendRequest(PACKET.MS2_RE_HIDDEN_REQUEST_INSERT_REQ, packet);
		}
		#endregion

		#region options
		public void UseCoupon(string coupon_)
		{
			X2G_WD_USE_COUPON_REQ packet = new X2G_WD_USE_COUPON_REQ();
			packet.cupcertify = coupon_;
			packet.Initialize();
			SendRequest(PACKET.X2G_WD_USE_COUPON_REQ, packet);
		}

		// The account's language is saved on the server; its ACK needs nothing done.
		public void LanguageChange(string language_)
		{
			X2G_AC_LANGUAGE_CHANGE_REQ packet = new X2G_AC_LANGUAGE_CHANGE_REQ();
			packet.Initialize();
			packet.language = language_;
			SendRequest(PACKET.X2G_AC_LANGUAGE_CHANGE_REQ, packet);
		}
		#endregion

		#region cheat keys
		// Each group's first value says which of its cheats the rest are for.
		public void CheatkeyGroup1(byte type_, ulong value_)
		{
			X2G_CT_MONEY_REQ packet = new X2G_CT_MONEY_REQ();
			packet.Initialize();
			packet.check = type_;
			packet.values = value_;
			SendRequest(PACKET.X2G_CT_MONEY_REQ, packet);
		}

		public void CheatkeyGroup2(byte type_, uint code_)
		{
			X2G_CT_QNA_REQ packet = new X2G_CT_QNA_REQ();
			packet.Initialize();
			packet.check = type_;
			packet.code = code_;
			SendRequest(PACKET.X2G_CT_QNA_REQ, packet);
		}

		public void CheatkeyGroup3(byte type_, byte level_, ushort code_, byte enchant_)
		{
			X2G_CT_MERCENARY_REQ packet = new X2G_CT_MERCENARY_REQ();
			packet.Initialize();
			packet.check = type_;
			packet.level = level_;
			packet.code = code_;
			packet.enchantvalue = enchant_;
			SendRequest(PACKET.X2G_CT_MERCENARY_REQ, packet);
		}

		public void CheatkeyGroup4(byte type_, byte op1_, byte op2_, byte op3_, ushort code_, byte enchant_)
		{
			X2G_CT_ITEM_REQ packet = new X2G_CT_ITEM_REQ();
			packet.Initialize();
			packet.check = type_;
			packet.op1 = op1_;
			packet.op2 = op2_;
			packet.op3 = op3_;
			packet.code = code_;
			packet.enchantvalue = enchant_;
			SendRequest(PACKET.X2G_CT_ITEM_REQ, packet);
		}

		public void SEND_X2G_CT_MAILBOX_REQ()
		{
			X2G_CT_MAILBOX_REQ packet = new X2G_CT_MAILBOX_REQ();
			packet.Initialize();
			SendRequest(PACKET.X2G_CT_MAILBOX_REQ, packet);
		}
		#endregion
	}
}
