// Stand-in for the game server: one client connection, the bytes it has sent so far, and who is
// logged in on it.
using System;
using System.Collections.Generic;
using System.Text;
using AsyncSocketSampleApp;
using ObleBex;
using ServerModule;
using ServerNet;

namespace GameServer
{
	public class CServerSession
	{
		public IAsyncSocketClient MemClient;
		public List<byte> MemReceived = new List<byte>();
		// Replies go out the way the client last wrote a request body: JSON at first, protobuf once
		// the game frames switch to it.
		public NetMessageProtocol MemProtocol = NetMessageProtocol.tcp_over_json;
		public CServerAccount MemAccount;
		public CServerCharacter MemCharacter;
		// The loads a zone frame reads (cards, quests, achievements ...) go out with the first world
		// entry after a login only.
		public bool MemLoadsSent;
		// True once the character has entered a zone, until it logs out or the connection ends.
		public bool MemInWorld;
		public int MemHeartbeats;
		// The last clear's reward, kept for the chest the player may buy when leaving the dungeon.
		public CServerZoneReward MemLastReward;
		public CServerCharacter MemRankRival;
		public long MemRankRevengePk;
		public CServerBossRoom MemBossRoom;

		public CServerSession(IAsyncSocketClient client_)
		{
			MemClient = client_;
		}

		public bool IsLoggedIn { get { return null != MemAccount; } }
		public bool IsPlaying { get { return null != MemCharacter; } }

		public void Send<T>(PACKET packet_, T data_)
		{
			// JSON can't carry a dictionary with number keys; protobuf can, and the client reads both.
			NetMessageProtocol protocol = HasDictionary(typeof(T)) ? NetMessageProtocol.protobuf : MemProtocol;
			SendBytes(FrmClient.Pack(packet_, data_, protocol).m_buffer);
		}

		// A reply no struct is declared for: its code, then each value as CNewMassage's operators
		// write it (Text for strings).
		public static CNewMassage Raw(PACKET packet_)
		{
			CNewMassage message = new CNewMassage();
			message += packet_;
			return message;
		}

		public static byte[] Text(string text_)
		{
			return Encoding.Unicode.GetBytes(null == text_ ? string.Empty : text_);
		}

		public void SendRaw(CNewMassage message_)
		{
			message_.Encript();
			SendBytes(message_.m_buffer);
		}

		private void SendBytes(byte[] bytes_)
		{
			IAsyncSocketClient client = MemClient;
			if (null != client && client.IsConnected)
				client.Send(bytes_);
		}

		private static bool HasDictionary(Type type_)
		{
			foreach (System.Reflection.FieldInfo field in type_.GetFields())
			{
				if (field.FieldType.IsGenericType && typeof(Dictionary<,>) == field.FieldType.GetGenericTypeDefinition())
					return true;
			}
			return false;
		}

		public void Close()
		{
			IAsyncSocketClient client = MemClient;
			if (null != client)
				client.Close();
		}
	}
}
