using System.Collections.Generic;
using ServerNet.Protocol.Tcp;

namespace ObleBex
{
	/// <summary>
	/// Characters looked up by nickname (X2G_UR_USER_INFORMATION): their data by nickname and the
	/// mercenaries of the last one, for the friend lobby and the friend inventory.
	/// </summary>
	public class CMyFriendDataBase
	{
		private static CMyFriendDataBase Instance;

		private Dictionary<string, CFriendData> MemFriendsData = new Dictionary<string, CFriendData>();
		private List<CMyFriendMercenary> MemFriendMercenary = new List<CMyFriendMercenary>();

		// Which window the next user information reply opens: 1 the friend lobby, 2 the friend
		// inventory.
		public int MemFriendInvenOpenState;

		public static CMyFriendDataBase GetInstance
		{
			get
			{
				if (null == Instance)
				{
					Instance = new CMyFriendDataBase();
				}
				return Instance;
			}
		}

		public Dictionary<string, CFriendData> GetMyFriendsData()
		{
			return MemFriendsData;
		}

		public List<CMyFriendMercenary> GetMyFriendMercenary()
		{
			return MemFriendMercenary;
		}

		/// <summary>
		/// Asks the server about the character nick_; type_ is the window the reply opens.
		/// </summary>
		public void FrindDataRequest(string nick_, int type_)
		{
			MemFriendInvenOpenState = type_;
			CRankBattleManager.GetInstance.MemUserInfoFlag = true;

			X2G_UR_USER_INFORMATION_REQ packet = new X2G_UR_USER_INFORMATION_REQ();
			packet.Initialize();
			packet.nickname = null == nick_ ? string.Empty : nick_;
			packet.type = (byte)type_;
			AsyncSocketSampleApp.FrmClient.GetInstance.SendGamePacket(PACKET.X2G_UR_USER_INFORMATION_REQ, packet);
			AsyncSocketSampleApp.FrmClient.GetInstance.PacketCheckStart("X2G_UR_USER_INFORMATION_REQ");
		}

		public void Add(_stUserInformation data_)
		{
			MemFriendsData[data_.nickname_] = new CFriendData(data_);
		}

		public void MercenaryAdd(_stBattleMercenaryInfo data_)
		{
			MemFriendMercenary.Add(new CMyFriendMercenary(data_));
		}

		/// <summary>
		/// The mercenary as the friend lobby shows it.
		/// </summary>
		public CFriendMercenary MercenaryDataParsing_2(_stBattleMercenaryInfo data_)
		{
			CFriendMercenary mercenary = new CFriendMercenary();
			mercenary.MemMercenary = COtherXMLParser.GetInstance.GetMercenaryData(data_.mercode_);
			mercenary.MemLevel = data_.level_;
			mercenary.MemEnchant = data_.enchant_;
			mercenary.MemSlot = data_.slot_;
			return mercenary;
		}

		/// <summary>
		/// The equipped item as an owned item of that character.
		/// </summary>
		public COwnItem ItemDAtaParsing(_stEquipData data_)
		{
			return new COwnItem(0, COtherXMLParser.GetInstance.GetItemData((int)data_.itemcode_), data_);
		}
	}
}
