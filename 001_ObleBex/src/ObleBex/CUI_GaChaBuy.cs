using AsyncSocketSampleApp;
using ServerNet.Protocol.Tcp;

namespace ObleBex
{
	/// <summary>
	/// Answer to a card draw: the drawn soldiers join the soldier list, the gold is updated and
	/// the soldier draw window (Gacha_SoldierWin) shows the last card drawn.
	/// </summary>
	public class CUI_GaChaBuy
	{
		public const string GACHA_SOLDIER_WIN = "Gacha_SoldierWin";

		private static CUI_GaChaBuy Instance;

		public static CUI_GaChaBuy GetInstance
		{
			get
			{
				if (null == Instance)
				{
					Instance = new CUI_GaChaBuy();
				}
				return Instance;
			}
		}

		public CUI_GaChaBuy()
		{
		}

		/// <summary>
		/// True for the packets handled here.
		/// </summary>
		public bool NetRecivePacket(ServerModule.CNewMassage message_)
		{
			switch (message_.MemPacket)
			{
				case PACKET.X2G_CARD_GACHA_TRY_ACK:
					{
						X2G_CARD_GACHA_TRY_ACK rev = message_.GetData<X2G_CARD_GACHA_TRY_ACK>();

						if (FrmClient.GetInstance.PacketCheckOverItmeEnd("X2G_CARD_GACHA_TRY_ACK")) { FrmClient.GetInstance.OverTimePopUpOpen(); return true; }
						CNGUIMngr.GetInstance.CloseSmallLoad();

						if (RESULT_T.RESULT_SUCCESS != rev.result)
						{
							FrmClient.GetInstance.ErrorPopUpOpen(rev.result);
							return true;
						}

						CPlayerManager.GetInstance.MyPlayerData.SetMoney(rev.money);

						_stMercenaryData card = new _stMercenaryData();
						CMercenaryBase soldier = null;
						for (int i = 0; i < rev.gachacard.Count; ++i)
						{
							card = rev.gachacard[i];
							soldier = COtherXMLParser.GetInstance.GetMercenaryData(card.code_);
							SoldierBaseData.GetInstance.ScrollAdd(card, soldier, true);
						}

						if (null == soldier)
						{
							return true;
						}

						INGUIWin win;
						if (CNGUIMngr.GetInstance.MemGUIList.TryGetValue(GACHA_SOLDIER_WIN, out win))
						{
							CUI_SoldierGaCha gacha = win as CUI_SoldierGaCha;
							if (null != gacha)
							{
								gacha.InputData(soldier.MemName, (int)soldier.MemRank, card.code_, card.enchant_, (int)soldier.MemJobCode);
								CNGUIMngr.GetInstance.OpenGUI(GACHA_SOLDIER_WIN);
							}
						}
					}
					return true;
			}
			return false;
		}
	}
}
