using AsyncSocketSampleApp;

namespace ObleBex
{
	/// <summary>
	/// What a reconnect needs (the server's address, the login id) and the state of one under way.
	/// A reconnect connects again, logs in again with the kept id (ReconnectLogin, on the connect
	/// reply), reloads the characters (CReconnectPaket, on the login reply) and ends on the world
	/// enter reply (EndReconnect).
	/// </summary>
	public class CReconnectManager
	{
		private static CReconnectManager MemInstance;

		public static CReconnectManager GetInstance
		{
			get
			{
				if (null == MemInstance)
				{
					MemInstance = new CReconnectManager();
				}
				return MemInstance;
			}
		}

		private string MemIP = string.Empty;
		private ushort MemPort = 0;

		public string MemConnectID = string.Empty;

		public bool MemisReconnet = false;
		public bool MemisLogout = false;
		// The lost-connection prompt opens only while this is set.
		public bool MemOpenPopUp = true;
		// The battle ran faster than normal when the connection was lost.
		public bool MemIsx2 = false;
		public bool MemIsLoginCheck = false;
		// False while the server is closed for a check.
		public bool MemIsCheckServer = true;

		// Where the reconnect started.
		public bool MemTown = false;
		public bool MemisDungeon = false;
		public bool MemWorldBoss = false;

		public void SetIPinfo(string ip_, ushort port_)
		{
			MemIP = ip_;
			MemPort = port_;
		}

		// The password is not kept: login requests send it empty.
		public void SetLoginInfo(string id_, string password_)
		{
			MemConnectID = id_;
		}

		public void ReconnectBalance()
		{
			MemisReconnet = true;
			CPopupManager.GetInstance.PopupClose();
			FrmClient.GetInstance.OnConnectGame(MemIP, MemPort);
		}

		public void DungeonReconnect()
		{
			MemisDungeon = true;
			ReconnectBalance();
		}

		// The town waits behind its reconnect window and the loading mark until its data has come
		// again.
		public void GameDateRenewal()
		{
			CNGUIMngr.GetInstance.OpenGUI("ReConnectWin");
			CNGUIMngr.GetInstance.OpenSmallLoad();
		}

		public void ReconnectLogin()
		{
			FrmClient.GetInstance.SEND_X2G_AC_LOGIN_REQ(MemConnectID, string.Empty, CConnection_Confirm.GetInstance.GetClientCode(), 1);
		}

		// The inventory and the mercenaries come again with the characters.
		public void ItemAllClear()
		{
			CInventoryManager.GetInstance.MemInven.MemInven.Clear();
			SoldierBaseData.GetInstance.MemMercenaryData.Clear();
			CPlayerManager.GetInstance.MyPlayerData.equipData.Clear();
			CGUIInventoryRender.GetInstance.Init();
		}

		public void CReconnectPaket()
		{
			FrmClient.GetInstance.OnLoadAllChar();
		}

		public void WorldBossClear()
		{
			CWorldBossManager.GetInstance.MemWorldBossOn = false;
			CWorldBossManager.GetInstance.MemFriendList.Clear();
		}

		public void RankBattleClear()
		{
			CRankBattleManager.GetInstance.MemRankBattleFlag = false;
			CRankBattleManager.GetInstance.MemRevengeFlag = false;
		}

		// A battle the lost connection stopped runs on at the speed it had.
		public void EndReconnect()
		{
			if (0.0f == UnityEngine.Time.timeScale)
			{
				UnityEngine.Time.timeScale = MemIsx2 ? 1.6f : 1.2f;
			}

			CNGUIMngr.GetInstance.CloseGUI("ReConnectWin");
			MemIsx2 = false;
			MemisReconnet = false;
			MemTown = false;
			MemisDungeon = false;
			MemWorldBoss = false;
		}
	}
}
