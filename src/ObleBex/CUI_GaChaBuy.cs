using AsyncSocketSampleApp;
using ServerNet.Protocol.Tcp;

namespace ObleBex
{
	/// <summary>
	/// Answers to the draws: a card draw's soldiers join the soldier list, the gold is updated and
	/// the soldier draw window (Gacha_SoldierWin) shows the last card drawn; an item draw shows its
	/// item in the item draw window (Gacha_ItemWin).
	/// </summary>
	public class CUI_GaChaBuy
	{
		public const string GACHA_SOLDIER_WIN = "Gacha_SoldierWin";
		public const string GACHA_ITEM_WIN = "Gacha_ItemWin";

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

				// Raw: ushort result, ushort item code, uint item index, int money. The item and the
				// money follow in their notices; the item draw window (Gacha_ItemWin) shows the item.
				case PACKET.X2G_IT_GACHA_TRY_ACK:
					{
						RESULT_T result = (RESULT_T)(message_ - (ushort)0);

						if (FrmClient.GetInstance.PacketCheckOverItmeEnd("X2G_IT_GACHA_TRY_ACK")) { FrmClient.GetInstance.OverTimePopUpOpen(); return true; }
						CNGUIMngr.GetInstance.CloseSmallLoad();

						if (RESULT_T.RESULT_SUCCESS != result)
						{
							CPopupManager.GetInstance.PopUpOpen(ePopupType.ONLYOK, "Error", COtherXMLParser.GetInstance.GetErrCodeExplain(result),
							                                    COtherGameTextXml.GetInstance.GetGameTextData(1630), null);
							return true;
						}

						CBaseItem item = COtherXMLParser.GetInstance.GetItemData(message_ - (ushort)0);
						INGUIWin win;
						if (null != item && CNGUIMngr.GetInstance.MemGUIList.TryGetValue(GACHA_ITEM_WIN, out win) && win is CUI_ItemGaCha)
						{
							CEquipItem equip = item as CEquipItem;
							(win as CUI_ItemGaCha).InputData(item.MemItemName, null == equip ? 0 : equip.MemEquipStats.MemGrade, item.MemUINumber, false, false);
							CNGUIMngr.GetInstance.OpenGUI(GACHA_ITEM_WIN);
						}
					}
					return true;
			}
			return false;
		}
	}
}
