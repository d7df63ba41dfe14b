using System.Collections.Generic;
using AsyncSocketSampleApp;
using ServerNet.Protocol.Tcp;

namespace ObleBex
{
	/// <summary>
	/// Answers to the item enchant and repair requests of the smelt popup: the item and stones in
	/// the inventory and the gold are updated, then the popup plays its result.
	/// </summary>
	public class CUI_ItemSmelt
	{
		private static CUI_ItemSmelt Instance;

		public static CUI_ItemSmelt GetInstance
		{
			get
			{
				if (null == Instance)
				{
					Instance = new CUI_ItemSmelt();
				}
				return Instance;
			}
		}

		public CUI_ItemSmelt()
		{
		}

		private CNGUISmeltPopup GetSmeltPopup()
		{
			INGUIWin win;
			if (CNGUIMngr.GetInstance.MemGUIList.TryGetValue(CPopupManager.INVEN_POPUPS_WIN, out win))
			{
				CUI_Inven_Popup popups = win as CUI_Inven_Popup;
				if (null != popups)
				{
					return popups.GetSmeltPopup();
				}
			}
			return null;
		}

		/// <summary>
		/// What the enchant and repair replies share: the request's timer ends, a failure shows its
		/// error; else the gold is set and each item's enchant and durability updated. item_ is the
		/// last item as shown (a worn one only when worn_). False when the reply ends here.
		/// </summary>
		private bool UpdateItems(string ack_, RESULT_T result_, int money_, List<_stItemData> items_, bool worn_, out COwnItem item_)
		{
			item_ = null;
			if (FrmClient.GetInstance.PacketCheckOverItmeEnd(ack_)) { FrmClient.GetInstance.OverTimePopUpOpen(); return false; }
			CNGUIMngr.GetInstance.CloseSmallLoad();

			if (RESULT_T.RESULT_SUCCESS != result_)
			{
				FrmClient.GetInstance.ErrorPopUpOpen(result_);
				CNGUIMngr.GetInstance.FrontBoxDelete();
				return false;
			}

			CPlayerManager.GetInstance.MyPlayerData.SetMoney(money_);

			CInventoryData inven = CInventoryManager.GetInstance.MemInven;
			for (int i = 0; i < items_.Count; ++i)
			{
				_stItemData data = items_[i];
				if (inven.ItemEnchantSuccess(data.itemindex_, (uint)data.enchantslot_, (byte)data.durability))
				{
					item_ = inven.FindItemByIndexNum(data.itemindex_);
				}
				else
				{
					item_ = worn_ ? WornEnchanted(data) : null;
				}
			}
			return true;
		}

		/// <summary>
		/// A worn item is not in the bag but in the hero's equip list: its entry is replaced and the
		/// inventory's worn items are shown again. The worn item as shown, or null.
		/// </summary>
		private COwnItem WornEnchanted(_stItemData data_)
		{
			List<_stItemData> worn = CPlayerManager.GetInstance.MyPlayerData.equipData;
			int at = worn.FindIndex(p => p.itemindex_ == data_.itemindex_);
			INGUIWin win;
			if (at < 0 || false == CNGUIMngr.GetInstance.MemGUIList.TryGetValue("InventoryWin", out win) || false == (win is CUI_SoldierInventory))
			{
				return null;
			}
			worn[at] = data_;

			CUI_Inven_Center center = (win as CUI_SoldierInventory).MemCenter;
			center.ItemEquipUpdate();
			for (int i = 0; i < 2; ++i)
			{
				if (null != center.GetEquipItemRender(i) && data_.itemindex_ == center.GetEquipItemRender(i).MemItemIndex)
				{
					return center.GetEquipItemRender(i);
				}
			}
			return null;
		}

		/// <summary>
		/// True for the packets handled here.
		/// </summary>
		public bool NetRecivePacket(ServerModule.CNewMassage message_)
		{
			switch (message_.MemPacket)
			{
				case PACKET.X2G_IT_ENCHANT_TRY_ACK:
					{
						X2G_IT_ENCHANT_TRY_ACK rev = message_.GetData<X2G_IT_ENCHANT_TRY_ACK>();
						COwnItem item;
						if (false == UpdateItems("X2G_IT_ENCHANT_TRY_ACK", rev.result, rev.money, rev.enchantitem, true, out item))
						{
							return true;
						}

						CInventoryData inven = CInventoryManager.GetInstance.MemInven;
						for (int i = 0; i < rev.enchantston.Count; ++i)
						{
							inven.ItemEnchantSuccess_Count(rev.enchantston[i].itemindex_, (byte)rev.enchantston[i].itemcount_);
						}

						CNGUISmeltPopup smelt = GetSmeltPopup();
						if (null != smelt && null != item)
						{
							// check 1: the enchant took, otherwise only durability was lost.
							if (0 != rev.check)
							{
								smelt.PlayEfc(item);
							}
							else
							{
								smelt.PlayEfc2(item);
							}
						}
					}
					return true;

				case PACKET.X2G_IT_REPAIR_ACK:
					{
						X2G_IT_REPAIR_ACK rev = message_.GetData<X2G_IT_REPAIR_ACK>();
						COwnItem item;
						if (false == UpdateItems("X2G_IT_REPAIR_ACK", rev.result, rev.money, rev.repairitem, false, out item))
						{
							return true;
						}

						CNGUISmeltPopup smelt = GetSmeltPopup();
						if (null != smelt && null != item)
						{
							smelt.RepairItem(item);
						}
					}
					return true;
			}
			return false;
		}
	}
}
