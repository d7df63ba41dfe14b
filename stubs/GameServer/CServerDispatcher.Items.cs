// Stand-in for the game server: the shop, the inventory (buy, sell, equip, enchant, repair ...), the
// soldier cards and the exchange, with the money they cost or bring.
using System;
using System.Collections.Generic;
using ObleBex;
using ServerModule;
using ServerNet.Protocol.Tcp;

namespace GameServer
{
	public partial class CServerDispatcher
	{
		#region shop, inventory
		// Raw: ushort shop code, byte count (of purchases).
		private void OnBuy(CServerSession s_, CNewMassage m_)
		{
			ushort shopcode = m_ - (ushort)0;
			byte count = m_ - (byte)0;
			if (false == Playing(s_, PACKET.X2G_IT_BUY_ITEMORCARD_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			CServerShopItem entry = MemServer.MemShop.Find(shopcode);
			// A draw the shop sells (the draw windows buy it again the same way) is answered as the draw.
			CServerGacha gacha;
			if (null == entry && MemServer.MemShop.MemGachas.TryGetValue(shopcode, out gacha))
			{
				if (0 < gacha.MemCardCodes.Count)
					DrawCard(s_, c.MemCharPk, gacha);
				else
					DrawItem(s_, c.MemCharPk, gacha);
				return;
			}
			if (0 == count)
				count = 1;

			RESULT_T result = RESULT_T.SUCCESS;
			long price = null == entry ? 0 : (long)(0 < entry.MemCashPrice ? entry.MemCashPrice : entry.MemPrice) * count;
			CServerItem stack = (null != entry && entry.MemStack) ? c.FindItemByCode(entry.MemItemCode) : null;
			if (null == entry)
				result = RESULT_T.ERR_ITEM_BUY_ITEM_NOT_FOUND;
			else if (0 < entry.MemCashPrice && c.MemCash < price)
				result = RESULT_T.ERR_NEED_CASH;
			else if (0 == entry.MemCashPrice && c.MemMoney < price)
				result = RESULT_T.ERR_NEED_MONEY;
			else if (null == stack && c.MemInventorySize < c.InventoryCount + (entry.MemStack ? 1 : count))
				result = RESULT_T.ERR_ITEM_BUY_NOT_EMPTY_SLOT;
			else if (entry.MemStack && byte.MaxValue < (null == stack ? 0 : stack.MemCount) + entry.MemCount * count)
				result = RESULT_T.ERR_GET_VALUE_IS_TOO_LARGE;
			if (RESULT_T.SUCCESS != result)
			{
				Fail(s_, PACKET.X2G_IT_BUY_ITEMORCARD_REQ, result, "can't buy shop code " + shopcode + " x" + count);
				return;
			}

			if (0 < entry.MemCashPrice)
				c.MemCash -= (int)price;
			else
				c.MemMoney -= (int)price;

			X2G_IT_BUY_ITEMORCARD_ACK ack = new X2G_IT_BUY_ITEMORCARD_ACK();
			ack.Initialize();
			ack.result = RESULT_T.SUCCESS;
			if (null != stack)
			{
				stack.MemCount += (byte)(entry.MemCount * count);
				ack.itemdata.Add(stack.ToData());
				ack.totalCnt = stack.MemCount;
			}
			else if (entry.MemStack)
			{
				ack.itemdata.Add(c.AddItem(entry.MemItemCode, (byte)(entry.MemCount * count)).ToData());
				ack.totalCnt = entry.MemCount * count;
			}
			else
			{
				for (int i = 0; i < count; i++)
					ack.itemdata.Add(c.AddItem(entry.MemItemCode, entry.MemCount).ToData());
				ack.totalCnt = entry.MemCount * count;
			}
			ack.money = c.MemMoney;
			s_.Send(PACKET.X2G_IT_BUY_ITEMORCARD_ACK, ack);

			if (0 < entry.MemCashPrice)
				SendCash(s_);
		}

		// Each entry sells count_ of an item (categorize 1) or one card (2) at the shop's sell price;
		// the answer gives what is left of each item and the money after.
		private void OnSell(CServerSession s_, CNewMassage m_)
		{
			X2G_IT_SELL_ITEM_REQ req = Body<X2G_IT_SELL_ITEM_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_IT_SELL_ITEM_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			foreach (_stSellItemReq sell in req.itemsell)
			{
				bool card = (byte)CATEGORIZE.CATEGORIZE_CARDTYPE == sell.categorize;
				CServerItem item = card ? null : c.FindItem(sell.itemindex);
				if (card ? null == c.FindCard(sell.itemindex) : (null == item || item.IsEquipped || item.MemCount < Math.Max((byte)1, sell.count)))
				{
					Fail(s_, PACKET.X2G_IT_SELL_ITEM_REQ, card ? RESULT_T.ERR_CARD_NOT_FOUND : RESULT_T.ERR_ITEM_USE_ITEM_NOT_FOUND,
						"nothing to sell at index " + sell.itemindex);
					return;
				}
			}

			X2G_IT_SELL_ITEM_ACK ack = New<X2G_IT_SELL_ITEM_ACK>();
			ack.result = RESULT_T.SUCCESS;
			foreach (_stSellItemReq sell in req.itemsell)
			{
				if ((byte)CATEGORIZE.CATEGORIZE_CARDTYPE == sell.categorize)
				{
					c.MemCards.Remove(c.FindCard(sell.itemindex));
					ack.sellcard.Add(new _stSellCard { itemindex_ = sell.itemindex });
					continue;
				}

				CServerItem item = c.FindItem(sell.itemindex);
				byte count = Math.Max((byte)1, sell.count);
				c.MemMoney += MemServer.MemShop.GetSellPrice(item.MemItemCode) * count;
				item.MemCount -= count;
				if (0 == item.MemCount)
					c.MemItems.Remove(item);
				ack.sellitem.Add(new _stSellItem { itemindex_ = item.MemItemIndex, itemcount = item.MemCount });
			}
			ack.charmoney = c.MemMoney;
			s_.Send(PACKET.X2G_IT_SELL_ITEM_ACK, ack);
		}

		// An item index puts that item on part equippart_ of pk_ (0: the character, else a card), and
		// whatever that wearer had there goes back to the inventory; index 0 takes off what pk_ wears
		// on that part. (type_ is the wearer's kind as the client sends it: 0 or 1 the character, 2 a card.)
		private void OnEquip(CServerSession s_, CNewMassage m_)
		{
			X2G_IT_EQUIP_UPDATE_REQ req = Body<X2G_IT_EQUIP_UPDATE_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_IT_EQUIP_UPDATE_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			bool equip = 0 != req.itemindex_;
			CServerItem item = equip ? c.FindItem(req.itemindex_)
				: c.MemItems.Find(p => p.IsEquipped && p.MemEquipPart == req.equippart_ && p.MemOwnerPk == req.pk_);
			RESULT_T result = RESULT_T.SUCCESS;
			if (null == item)
				result = RESULT_T.ERR_ITEM_USE_ITEM_NOT_FOUND;
			else if (0 != req.pk_ && null == c.FindCard(req.pk_))
				result = RESULT_T.ERR_NOT_FOUND_MERCENARYPK;
			else if (equip && 0 == req.equippart_)
				result = FAIL_NOT_FOUND;
			if (RESULT_T.SUCCESS != result)
			{
				Fail(s_, PACKET.X2G_IT_EQUIP_UPDATE_REQ, result, "can't change item " + req.itemindex_ + " (type " + req.type_ + ")");
				return;
			}

			X2G_IT_EQUIP_UPDATE_ACK ack = New<X2G_IT_EQUIP_UPDATE_ACK>();
			ack.result = RESULT_T.SUCCESS;
			if (equip)
			{
				CServerItem worn = c.MemItems.Find(p => p != item && p.IsEquipped && p.MemEquipPart == req.equippart_ && p.MemOwnerPk == req.pk_);
				if (null != worn)
				{
					worn.MemEquipPart = 0;
					worn.MemOwnerPk = 0;
					ack.unequipdata.Add(worn.ToData());
				}
				item.MemEquipPart = req.equippart_;
				item.MemOwnerPk = req.pk_;
				ack.equipdata.Add(item.ToData());
			}
			else
			{
				if (c.IsInventoryFull)
				{
					Fail(s_, PACKET.X2G_IT_EQUIP_UPDATE_REQ, RESULT_T.ERR_FULL_INVENTORY, "no room to take item " + item.MemItemIndex + " off");
					return;
				}
				item.MemEquipPart = 0;
				item.MemOwnerPk = 0;
				ack.unequipdata.Add(item.ToData());
			}
			s_.Send(PACKET.X2G_IT_EQUIP_UPDATE_ACK, ack);
		}

		private int EnchantCost(CServerItem item_)
		{
			return MemServer.MemEnchantCostBase * (item_.MemEnchant + 1);
		}

		// Raw: uint item index. X2G_IT_ENCHANT_COST_ACK has no struct; it goes raw: ushort result,
		// uint item index, int cost.
		private void OnEnchantCost(CServerSession s_, CNewMassage m_)
		{
			uint itemindex = m_ - (uint)0;
			if (false == Playing(s_, PACKET.X2G_IT_ENCHANT_COST_REQ))
				return;

			CServerItem item = s_.MemCharacter.FindItem(itemindex);
			if (null == item)
			{
				Fail(s_, PACKET.X2G_IT_ENCHANT_COST_REQ, RESULT_T.ERR_ITEM_USE_ITEM_NOT_FOUND, "no item " + itemindex);
				return;
			}
			s_.SendRaw(CServerSession.Raw(PACKET.X2G_IT_ENCHANT_COST_ACK) + (ushort)RESULT_T.SUCCESS + itemindex + EnchantCost(item));
		}

		// The cost is paid whatever comes of it; with a stone (enchantston_check) one enchant stone is
		// used; a double try costs twice and gives two levels. It succeeds MemEnchantSuccessPercent
		// of the time; a failure costs a point of durability, and check 0 tells the client so.
		private void OnEnchant(CServerSession s_, CNewMassage m_)
		{
			X2G_IT_ENCHANT_TRY_REQ req = Body<X2G_IT_ENCHANT_TRY_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_IT_ENCHANT_TRY_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			CServerItem item = c.FindItem(req.enchantitem);
			bool doubletry = 0 != req.double_enchant_check;
			CServerItem stone = (0 != req.enchantston_check && 0 != MemServer.MemEnchantStoneCode) ? c.FindItemByCode(MemServer.MemEnchantStoneCode) : null;
			int cost = null == item ? 0 : EnchantCost(item) * (doubletry ? 2 : 1);

			RESULT_T result = RESULT_T.SUCCESS;
			if (null == item)
				result = RESULT_T.ERR_ITEM_USE_ITEM_NOT_FOUND;
			else if (0 != req.enchantston_check && null == stone)
				result = RESULT_T.ERR_NEED_KEYITEM;
			else if (c.MemMoney < cost)
				result = RESULT_T.ERR_NEED_MONEY;
			if (RESULT_T.SUCCESS != result)
			{
				Fail(s_, PACKET.X2G_IT_ENCHANT_TRY_REQ, result, "can't enchant item " + req.enchantitem);
				return;
			}

			c.MemMoney -= cost;
			X2G_IT_ENCHANT_TRY_ACK ack = New<X2G_IT_ENCHANT_TRY_ACK>();
			ack.result = RESULT_T.SUCCESS;
			if (null != stone)
			{
				stone.MemCount--;
				if (0 == stone.MemCount)
					c.MemItems.Remove(stone);
				ack.enchantston.Add(stone.ToData());
			}
			if (MemServer.MemRandom.Next(100) < MemServer.MemEnchantSuccessPercent)
				item.MemEnchant = (byte)Math.Min(byte.MaxValue, item.MemEnchant + (doubletry ? 2 : 1));
			else
			{
				item.MemDurability = (byte)Math.Max(0, item.MemDurability - 1);
				ack.check = 0;
			}
			ack.money = c.MemMoney;
			ack.enchantitem.Add(item.ToData());
			s_.Send(PACKET.X2G_IT_ENCHANT_TRY_ACK, ack);
		}

		private void OnRepair(CServerSession s_, CNewMassage m_)
		{
			X2G_IT_REPAIR_REQ req = Body<X2G_IT_REPAIR_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_IT_REPAIR_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			CServerItem item = c.FindItem(req.repairitem);
			int cost = null == item ? 0 : (5 - Math.Min((byte)5, item.MemDurability)) * MemServer.MemRepairCostPerPoint;
			if (null == item || c.MemMoney < cost)
			{
				Fail(s_, PACKET.X2G_IT_REPAIR_REQ, null == item ? RESULT_T.ERR_ITEM_USE_ITEM_NOT_FOUND : RESULT_T.ERR_NEED_MONEY, "can't repair item " + req.repairitem);
				return;
			}

			c.MemMoney -= cost;
			item.MemDurability = 5;

			X2G_IT_REPAIR_ACK ack = New<X2G_IT_REPAIR_ACK>();
			ack.result = RESULT_T.SUCCESS;
			ack.money = c.MemMoney;
			ack.repairitem.Add(item.ToData());
			s_.Send(PACKET.X2G_IT_REPAIR_ACK, ack);
		}

		// The item goes; when a material is set (MemDecompositionMaterialCode), 1 plus its enchant
		// of them come out.
		private void OnDecomposeItem(CServerSession s_, CNewMassage m_)
		{
			X2G_IT_DECOMPOSITION_TRY_REQ req = Body<X2G_IT_DECOMPOSITION_TRY_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_IT_DECOMPOSITION_TRY_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			CServerItem item = c.FindItem(req.itemindex);
			if (null == item || item.IsEquipped)
			{
				Fail(s_, PACKET.X2G_IT_DECOMPOSITION_TRY_REQ, RESULT_T.ERR_ITEM_DESTROY_ITEM_NOT_FOUND_OBJECT, "no loose item " + req.itemindex);
				return;
			}

			c.MemItems.Remove(item);
			X2G_IT_DECOMPOSITION_TRY_ACK ack = New<X2G_IT_DECOMPOSITION_TRY_ACK>();
			ack.result = RESULT_T.SUCCESS;
			ack.destroyitem.Add(new _stDestroyItem { charpk_ = c.MemCharPk, itemindex_ = item.MemItemIndex });
			if (0 != MemServer.MemDecompositionMaterialCode)
			{
				byte count = (byte)Math.Min(byte.MaxValue, 1 + item.MemEnchant);
				CServerItem material = c.FindItemByCode(MemServer.MemDecompositionMaterialCode);
				if (null != material && material.MemCount + count <= byte.MaxValue)
					material.MemCount += count;
				else
					material = c.AddItem(MemServer.MemDecompositionMaterialCode, count);
				ack.materialcode = MemServer.MemDecompositionMaterialCode;
				ack.materialcount = count;
				ack.outputitem.Add(material.ToData());
			}
			s_.Send(PACKET.X2G_IT_DECOMPOSITION_TRY_ACK, ack);
		}

		// Each option the item has gets a new value from 1 to 100.
		private void OnOptionReset(CServerSession s_, CNewMassage m_)
		{
			X2G_IT_OPTIONRESET_REQ req = Body<X2G_IT_OPTIONRESET_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_IT_OPTIONRESET_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			CServerItem item = c.FindItem(req.option_resetitem);
			if (null == item || c.MemMoney < MemServer.MemOptionResetCost)
			{
				Fail(s_, PACKET.X2G_IT_OPTIONRESET_REQ, null == item ? RESULT_T.ERR_ITEM_USE_ITEM_NOT_FOUND : RESULT_T.ERR_NEED_MONEY, "can't reset item " + req.option_resetitem);
				return;
			}

			c.MemMoney -= MemServer.MemOptionResetCost;
			for (int i = 0; i < item.MemOptionCodes.Length; i++)
			{
				if (0 != item.MemOptionCodes[i])
					item.MemOptionValues[i] = (ushort)MemServer.MemRandom.Next(1, 101);
			}

			X2G_IT_OPTIONRESET_ACK ack = New<X2G_IT_OPTIONRESET_ACK>();
			ack.result = RESULT_T.SUCCESS;
			ack.money = c.MemMoney;
			ack.option_resetitem.Add(item.ToData());
			s_.Send(PACKET.X2G_IT_OPTIONRESET_ACK, ack);
		}

		// One of the material is used and the item's grade goes up by one.
		private void OnOptionUpgrade(CServerSession s_, CNewMassage m_)
		{
			X2G_IT_OPTIONUPGRADE_REQ req = Body<X2G_IT_OPTIONUPGRADE_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_IT_OPTIONUPGRADE_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			CServerItem item = c.FindItem(req.option_upgradeitem);
			CServerItem material = c.FindItem(req.option_upgradematerial);
			RESULT_T result = RESULT_T.SUCCESS;
			if (null == item || null == material || item == material)
				result = RESULT_T.ERR_ITEM_USE_ITEM_NOT_FOUND;
			else if (c.MemMoney < MemServer.MemOptionUpgradeCost)
				result = RESULT_T.ERR_NEED_MONEY;
			if (RESULT_T.SUCCESS != result)
			{
				Fail(s_, PACKET.X2G_IT_OPTIONUPGRADE_REQ, result, "can't upgrade item " + req.option_upgradeitem + " with " + req.option_upgradematerial);
				return;
			}

			c.MemMoney -= MemServer.MemOptionUpgradeCost;
			material.MemCount--;
			if (0 == material.MemCount)
				c.MemItems.Remove(material);
			item.MemGrade = (byte)Math.Min(byte.MaxValue, item.MemGrade + 1);

			X2G_IT_OPTIONUPGRADE_ACK ack = New<X2G_IT_OPTIONUPGRADE_ACK>();
			ack.result = RESULT_T.SUCCESS;
			ack.money = c.MemMoney;
			ack.option_upgradeitem.Add(item.ToData());
			ack.option_upgradematerial.Add(material.ToData());
			s_.Send(PACKET.X2G_IT_OPTIONUPGRADE_ACK, ack);
		}

		// Pays for gacha code_ (money, or cash when it has a cash price); false, with the failure
		// sent, when it can't be had.
		private bool PayGacha(CServerSession s_, PACKET packet_, uint charpk_, CServerGacha gacha_, bool card_)
		{
			CServerCharacter c = s_.MemCharacter;
			RESULT_T result = RESULT_T.SUCCESS;
			if (charpk_ != c.MemCharPk)
				result = FAIL_PROTOCOL;
			else if (null == gacha_ || 0 == (card_ ? gacha_.MemCardCodes.Count : gacha_.MemItemCodes.Count))
				result = RESULT_T.ERR_ITEM_BUY_ITEM_NOT_FOUND;
			else if (0 < gacha_.MemCashPrice ? c.MemCash < gacha_.MemCashPrice : c.MemMoney < gacha_.MemPrice)
				result = 0 < gacha_.MemCashPrice ? RESULT_T.ERR_NEED_CASH : RESULT_T.ERR_NEED_MONEY;
			else if (card_ ? c.MemCardInventorySize <= c.MemCards.Count : c.IsInventoryFull)
				result = card_ ? RESULT_T.ERR_WRONG_SIZE_CARDINVENTORY : RESULT_T.ERR_FULL_INVENTORY;
			if (RESULT_T.SUCCESS != result)
			{
				Fail(s_, packet_, result, "can't draw gacha " + (null == gacha_ ? "(unknown)" : gacha_.MemCode.ToString()));
				return false;
			}

			if (0 < gacha_.MemCashPrice)
				c.MemCash -= gacha_.MemCashPrice;
			else
				c.MemMoney -= gacha_.MemPrice;
			return true;
		}

		// Raw: uint charpk, ushort gacha code. X2G_IT_GACHA_TRY_ACK has no struct: it goes raw
		// (ushort result, ushort item code, uint item index, int money), and the item follows in
		// X2G_IT_INSERT_ITEM_NTF.
		private void OnItemGacha(CServerSession s_, CNewMassage m_)
		{
			uint charpk = m_ - (uint)0;
			ushort code = m_ - (ushort)0;
			if (false == Playing(s_, PACKET.X2G_IT_GACHA_TRY_REQ))
				return;

			CServerGacha gacha;
			MemServer.MemShop.MemGachas.TryGetValue(code, out gacha);
			DrawItem(s_, charpk, gacha);
		}

		private void DrawItem(CServerSession s_, uint charpk_, CServerGacha gacha_)
		{
			if (false == PayGacha(s_, PACKET.X2G_IT_GACHA_TRY_REQ, charpk_, gacha_, false))
				return;

			CServerCharacter c = s_.MemCharacter;
			CServerItem item = c.AddItem(gacha_.MemItemCodes[MemServer.MemRandom.Next(gacha_.MemItemCodes.Count)]);
			s_.SendRaw(CServerSession.Raw(PACKET.X2G_IT_GACHA_TRY_ACK) + (ushort)RESULT_T.SUCCESS + item.MemItemCode + item.MemItemIndex + c.MemMoney);
			SendInsertItems(s_, new List<CServerItem> { item });
			if (0 < gacha_.MemCashPrice)
				SendCash(s_);
			else
				SendMoney(s_);
		}

		// Raw: uint charpk, ushort gacha code.
		private void OnCardGacha(CServerSession s_, CNewMassage m_)
		{
			uint charpk = m_ - (uint)0;
			ushort code = m_ - (ushort)0;
			if (false == Playing(s_, PACKET.X2G_CARD_GACHA_TRY_REQ))
				return;

			CServerGacha gacha;
			MemServer.MemShop.MemGachas.TryGetValue(code, out gacha);
			DrawCard(s_, charpk, gacha);
		}

		private void DrawCard(CServerSession s_, uint charpk_, CServerGacha gacha_)
		{
			if (false == PayGacha(s_, PACKET.X2G_CARD_GACHA_TRY_REQ, charpk_, gacha_, true))
				return;

			CServerCharacter c = s_.MemCharacter;
			CServerCard card = c.AddCard(gacha_.MemCardCodes[MemServer.MemRandom.Next(gacha_.MemCardCodes.Count)]);

			X2G_CARD_GACHA_TRY_ACK ack = New<X2G_CARD_GACHA_TRY_ACK>();
			ack.result = RESULT_T.SUCCESS;
			ack.charpk = c.MemCharPk;
			ack.category = (byte)CATEGORIZE.CATEGORIZE_CARDTYPE;
			ack.money = c.MemMoney;
			ack.gachacard.Add(card.ToData());
			s_.Send(PACKET.X2G_CARD_GACHA_TRY_ACK, ack);
			if (0 < gacha_.MemCashPrice)
				SendCash(s_);
		}
		#endregion

		#region cards
		// slot 1 to 3 puts the card in the party (the card there before leaves it), 0 takes it out.
		private void OnCardSlot(CServerSession s_, CNewMassage m_)
		{
			X2G_IT_CARD_EQUIP_UPDATE_REQ req = Body<X2G_IT_CARD_EQUIP_UPDATE_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_IT_CARD_EQUIP_UPDATE_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			CServerCard card = c.FindCard(req.pk);
			if (null == card || 3 < req.slot)
			{
				Fail(s_, PACKET.X2G_IT_CARD_EQUIP_UPDATE_REQ, RESULT_T.ERR_NOT_FOUND_MERCENARYPK, "can't put card " + req.pk + " in slot " + req.slot);
				return;
			}

			if (0 != req.slot)
			{
				foreach (CServerCard other in c.MemCards)
				{
					if (other != card && other.MemSlot == req.slot)
						other.MemSlot = 0;
				}
			}
			card.MemSlot = req.slot;

			X2G_IT_CARD_EQUIP_UPDATE_ACK ack = New<X2G_IT_CARD_EQUIP_UPDATE_ACK>();
			ack.result = RESULT_T.SUCCESS;
			s_.Send(PACKET.X2G_IT_CARD_EQUIP_UPDATE_ACK, ack);
		}

		private RESULT_T TwoCards(CServerCharacter c_, uint first_, uint second_, out CServerCard a_, out CServerCard b_)
		{
			a_ = c_.FindCard(first_);
			b_ = c_.FindCard(second_);
			if (null == a_ || null == b_ || a_ == b_)
				return RESULT_T.ERR_NOT_FOUND_MERCENARYPK;
			return RESULT_T.SUCCESS;
		}

		// The material card goes and the enchanted one gains a level of enchant.
		private void OnCardEnchant(CServerSession s_, CNewMassage m_)
		{
			X2G_CARD_ENCHANT_TRY_REQ req = Body<X2G_CARD_ENCHANT_TRY_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_CARD_ENCHANT_TRY_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			CServerCard card, material;
			RESULT_T result = TwoCards(c, req.enchantmerpk, req.meterialmerpk, out card, out material);
			if (RESULT_T.SUCCESS == result && c.MemMoney < MemServer.MemCardEnchantCost)
				result = RESULT_T.ERR_NEED_MONEY;
			if (RESULT_T.SUCCESS != result)
			{
				Fail(s_, PACKET.X2G_CARD_ENCHANT_TRY_REQ, result, "can't enchant card " + req.enchantmerpk + " with " + req.meterialmerpk);
				return;
			}

			c.MemMoney -= MemServer.MemCardEnchantCost;
			c.MemCards.Remove(material);
			card.MemEnchant++;

			X2G_CARD_ENCHANT_TRY_ACK ack = New<X2G_CARD_ENCHANT_TRY_ACK>();
			ack.result = RESULT_T.SUCCESS;
			ack.charpk = c.MemCharPk;
			ack.money = c.MemMoney;
			ack.enchantmer.Add(card.ToData());
			ack.meterialmerpk = material.MemPk;
			s_.Send(PACKET.X2G_CARD_ENCHANT_TRY_ACK, ack);
		}

		// Both cards go; a new one of either's code comes out, drawn with the server's random.
		private void OnCardCombine(CServerSession s_, CNewMassage m_)
		{
			X2G_CARD_COMBINATION_TRY_REQ req = Body<X2G_CARD_COMBINATION_TRY_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_CARD_COMBINATION_TRY_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			CServerCard left, right;
			RESULT_T result = TwoCards(c, req.left_combinationcardpk, req.right_combinationcardpk, out left, out right);
			if (req.charpk != c.MemCharPk)
				result = FAIL_PROTOCOL;
			if (RESULT_T.SUCCESS == result && c.MemMoney < MemServer.MemCardCombineCost)
				result = RESULT_T.ERR_NEED_MONEY;
			if (RESULT_T.SUCCESS != result)
			{
				Fail(s_, PACKET.X2G_CARD_COMBINATION_TRY_REQ, result, "can't combine cards " + req.left_combinationcardpk + " and " + req.right_combinationcardpk);
				return;
			}
			c.MemMoney -= MemServer.MemCardCombineCost;
			c.MemCards.Remove(left);
			c.MemCards.Remove(right);
			CServerCard output = c.AddCard(0 == MemServer.MemRandom.Next(2) ? left.MemCode : right.MemCode);

			X2G_CARD_COMBINATION_TRY_ACK ack = New<X2G_CARD_COMBINATION_TRY_ACK>();
			ack.result = RESULT_T.SUCCESS;
			ack.charpk = c.MemCharPk;
			ack.combinationtype = req.combinationtype;
			ack.money = c.MemMoney;
			ack.combinationcard.Add(new _stCardCombinationDestroyData { pk_ = left.MemPk });
			ack.combinationcard.Add(new _stCardCombinationDestroyData { pk_ = right.MemPk });
			ack.outputcard.Add(output.ToData());
			s_.Send(PACKET.X2G_CARD_COMBINATION_TRY_ACK, ack);
		}

		// The card goes; when a soul stone is set (MemSoulStoneCode), its level of them come out.
		private void OnCardDecompose(CServerSession s_, CNewMassage m_)
		{
			X2G_CARD_DECOMPOSITION_TRY_REQ req = Body<X2G_CARD_DECOMPOSITION_TRY_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_CARD_DECOMPOSITION_TRY_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			CServerCard card = c.FindCard(req.pk_);
			if (null == card || req.charpk != c.MemCharPk)
			{
				Fail(s_, PACKET.X2G_CARD_DECOMPOSITION_TRY_REQ, RESULT_T.ERR_NOT_FOUND_MERCENARYPK, "no card " + req.pk_);
				return;
			}

			c.MemCards.Remove(card);
			X2G_CARD_DECOMPOSITION_TRY_ACK ack = New<X2G_CARD_DECOMPOSITION_TRY_ACK>();
			ack.result = RESULT_T.SUCCESS;
			ack.destroycardpk.Add(new _stMercenaryPk { pk_ = card.MemPk });
			if (0 != MemServer.MemSoulStoneCode)
			{
				CServerItem stone = c.FindItemByCode(MemServer.MemSoulStoneCode);
				if (null != stone && stone.MemCount + card.MemLevel <= byte.MaxValue)
					stone.MemCount += card.MemLevel;
				else
					stone = c.AddItem(MemServer.MemSoulStoneCode, card.MemLevel);
				ack.itemcode = MemServer.MemSoulStoneCode;
				ack.itemcount = card.MemLevel;
				ack.outputitem.Add(stone.ToData());
			}
			s_.Send(PACKET.X2G_CARD_DECOMPOSITION_TRY_ACK, ack);
		}

		// stonecount soul stones give the card MemSoulStoneExp each; every 100 exp is a level.
		private void OnSoulStone(CServerSession s_, CNewMassage m_)
		{
			X2G_CARD_USE_SOULSTONE_EXP_UP_REQ req = Body<X2G_CARD_USE_SOULSTONE_EXP_UP_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_CARD_USE_SOULSTONE_EXP_UP_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			CServerCard card = c.FindCard(req.pk_);
			CServerItem stone = 0 == MemServer.MemSoulStoneCode ? null : c.FindItemByCode(MemServer.MemSoulStoneCode);
			RESULT_T result = RESULT_T.SUCCESS;
			if (null == card)
				result = RESULT_T.ERR_NOT_FOUND_MERCENARYPK;
			else if (0 == req.stonecount || null == stone || stone.MemCount < req.stonecount)
				result = RESULT_T.ERR_NEED_KEYITEM;
			if (RESULT_T.SUCCESS != result)
			{
				Fail(s_, PACKET.X2G_CARD_USE_SOULSTONE_EXP_UP_REQ, result, "can't feed " + req.stonecount + " soul stones to card " + req.pk_);
				return;
			}

			stone.MemCount -= req.stonecount;
			if (0 == stone.MemCount)
				c.MemItems.Remove(stone);
			card.MemExp += req.stonecount * MemServer.MemSoulStoneExp;
			byte before = card.MemLevel;
			while (100 <= card.MemExp && card.MemLevel < byte.MaxValue)
			{
				card.MemExp -= 100;
				card.MemLevel++;
			}

			X2G_CARD_USE_SOULSTONE_EXP_UP_ACK ack = New<X2G_CARD_USE_SOULSTONE_EXP_UP_ACK>();
			ack.result = RESULT_T.SUCCESS;
			ack.pk_ = card.MemPk;
			ack.level_ = card.MemLevel;
			ack.exp_ = card.MemExp;
			ack.sto_data.Add(stone.ToData());
			ack.usedb_ = 1;
			ack.success_ = (byte)(before < card.MemLevel ? 1 : 0);
			s_.Send(PACKET.X2G_CARD_USE_SOULSTONE_EXP_UP_ACK, ack);
		}

		// The part card goes and the main card breaks its limit once more.
		private void OnCardOverLimit(CServerSession s_, CNewMassage m_)
		{
			X2G_WD_OVERLIMIT_CARD_REQ req = Body<X2G_WD_OVERLIMIT_CARD_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_WD_OVERLIMIT_CARD_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			CServerCard main, part;
			RESULT_T result = TwoCards(c, req.maincardpk, req.partcardpk, out main, out part);
			if (RESULT_T.SUCCESS == result && c.MemMoney < MemServer.MemCardOverLimitCost)
				result = RESULT_T.ERR_NEED_MONEY;
			if (RESULT_T.SUCCESS != result)
			{
				Fail(s_, PACKET.X2G_WD_OVERLIMIT_CARD_REQ, result, "can't break card " + req.maincardpk + " with " + req.partcardpk);
				return;
			}

			c.MemMoney -= MemServer.MemCardOverLimitCost;
			c.MemCards.Remove(part);
			main.MemOverBreak++;

			X2G_WD_OVERLIMIT_CARD_ACK ack = New<X2G_WD_OVERLIMIT_CARD_ACK>();
			ack.result_ = RESULT_T.SUCCESS;
			ack.maincardpk = main.MemPk;
			ack.partcardpk = part.MemPk;
			ack.charmoney = c.MemMoney;
			s_.Send(PACKET.X2G_WD_OVERLIMIT_CARD_ACK, ack);
		}

		// The party is brought back to life in the dungeon for MemRevivalCost cash, in the tower for
		// MemTowerRevivalCost honor (the client's prices); the answer holds what is left of it.
		private void OnRevival(CServerSession s_, CNewMassage m_)
		{
			Body<X2G_IT_REVIVALCARD_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_IT_REVIVALCARD_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			bool tower = 0 != MemServer.MemTowerZoneCode && c.MemZoneCode == MemServer.MemTowerZoneCode;
			int cost = tower ? MemServer.MemTowerRevivalCost : MemServer.MemRevivalCost;
			if ((tower ? c.MemHonor : c.MemCash) < cost)
			{
				Fail(s_, PACKET.X2G_IT_REVIVALCARD_REQ, RESULT_T.ERR_NEED_MONEY, "revival costs " + cost);
				return;
			}
			if (tower)
				c.MemHonor -= cost;
			else
				c.MemCash -= cost;

			X2G_IT_REVIVALCARD_ACK ack = New<X2G_IT_REVIVALCARD_ACK>();
			ack.result = RESULT_T.SUCCESS;
			ack.money = tower ? c.MemHonor : c.MemCash;
			s_.Send(PACKET.X2G_IT_REVIVALCARD_ACK, ack);
		}
		#endregion

		#region exchange
		// Every exchange reply carries the body of X2G_IT_EXCHANGE_MY_SALE_LIST_ACK (result, entries):
		// the other exchange ACKs have no struct of their own.
		private void SendExchange(CServerSession s_, PACKET ack_, IEnumerable<CServerExchangeItem> entries_)
		{
			X2G_IT_EXCHANGE_MY_SALE_LIST_ACK ack = New<X2G_IT_EXCHANGE_MY_SALE_LIST_ACK>();
			ack.result = RESULT_T.SUCCESS;
			foreach (CServerExchangeItem entry in entries_)
				ack.iteminfo.Add(entry.ToData());
			s_.Send(ack_, ack);
		}

		private void ExpireSales()
		{
			foreach (CServerExchangeItem entry in MemServer.MemExchange)
			{
				if (1 == entry.MemState && entry.MemEndTime <= DateTime.Now.Ticks)
				{
					entry.MemState = 3;
					entry.MemKnow = 0;
				}
			}
		}

		private List<CServerExchangeItem> MySales(CServerCharacter c_)
		{
			ExpireSales();
			return MemServer.MemExchange.FindAll(p => p.MemSeller == c_);
		}

		private void OnExchangeMyList(CServerSession s_, CNewMassage m_)
		{
			Body<X2G_IT_EXCHANGE_MY_SALE_LIST_REQ>(s_, m_);
			if (false == Playing(s_, PACKET.X2G_IT_EXCHANGE_MY_SALE_LIST_REQ))
				return;
			SendExchange(s_, PACKET.X2G_IT_EXCHANGE_MY_SALE_LIST_ACK, MySales(s_.MemCharacter));
		}

		// Raw: uint job, byte type, byte rank, byte option, byte enchant. The stand-in knows no item's
		// job, type or rank: it gives every other seller's sale with at least that enchant (100: any).
		private void OnExchangeSearch(CServerSession s_, CNewMassage m_)
		{
			uint job = m_ - (uint)0;
			byte type = m_ - (byte)0;
			byte rank = m_ - (byte)0;
			byte option = m_ - (byte)0;
			byte enchant = m_ - (byte)0;
			if (false == Playing(s_, PACKET.X2G_IT_EXCHANGE_ITEM_SEARCH_REQ))
				return;

			ExpireSales();
			SendExchange(s_, PACKET.X2G_IT_EXCHANGE_ITEM_SEARCH_ACK,
				MemServer.MemExchange.FindAll(p => 1 == p.MemState && p.MemSeller != s_.MemCharacter && (100 == enchant || enchant <= p.MemItem.MemEnchant)));
		}

		// Raw: byte item code, byte job, byte grade, byte rank, byte enchant. The price band, two
		// entries holding only a price: the server's band widened to the sales with that enchant.
		private void OnExchangePrice(CServerSession s_, CNewMassage m_)
		{
			byte itemcode = m_ - (byte)0;
			byte job = m_ - (byte)0;
			byte grade = m_ - (byte)0;
			byte rank = m_ - (byte)0;
			byte enchant = m_ - (byte)0;
			if (false == Playing(s_, PACKET.X2G_IT_EXCHANGE_HIGH_LOW_PRICE_REQ))
				return;

			ExpireSales();
			uint low = MemServer.MemExchangeLowPrice;
			uint high = MemServer.MemExchangeHighPrice;
			foreach (CServerExchangeItem entry in MemServer.MemExchange.FindAll(p => 1 == p.MemState && enchant == p.MemItem.MemEnchant))
			{
				low = Math.Min(low, entry.MemPrice);
				high = Math.Max(high, entry.MemPrice);
			}
			X2G_IT_EXCHANGE_MY_SALE_LIST_ACK ack = New<X2G_IT_EXCHANGE_MY_SALE_LIST_ACK>();
			ack.result = RESULT_T.SUCCESS;
			ack.iteminfo.Add(new _stExchangeItem_Info { saleprice_ = low });
			ack.iteminfo.Add(new _stExchangeItem_Info { saleprice_ = high });
			s_.Send(PACKET.X2G_IT_EXCHANGE_HIGH_LOW_PRICE_ACK, ack);
		}

		// Raw: uint item index, uint price, uint charge. The charge is paid now; the item leaves the
		// inventory for a day.
		private void OnExchangeRegister(CServerSession s_, CNewMassage m_)
		{
			uint itemindex = m_ - (uint)0;
			uint price = m_ - (uint)0;
			uint charge = m_ - (uint)0;
			if (false == Playing(s_, PACKET.X2G_IT_EXCHANGE_SALE_REGISTRATION_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			CServerItem item = c.FindItem(itemindex);
			RESULT_T result = RESULT_T.SUCCESS;
			if (null == item || item.IsEquipped)
				result = RESULT_T.ERR_ITEM_USE_ITEM_NOT_FOUND;
			else if (0 == price)
				result = FAIL_NOT_FOUND;
			else if (c.MemMoney < charge)
				result = RESULT_T.ERR_NEED_MONEY;
			if (RESULT_T.SUCCESS != result)
			{
				Fail(s_, PACKET.X2G_IT_EXCHANGE_SALE_REGISTRATION_REQ, result, "can't put item " + itemindex + " on sale for " + price);
				return;
			}

			c.MemMoney -= (int)charge;
			c.MemItems.Remove(item);
			CServerExchangeItem entry = new CServerExchangeItem();
			entry.MemExchangePk = CGameServer.NextExchangePk();
			entry.MemSeller = c;
			entry.MemItem = item;
			entry.MemPrice = price;
			entry.MemEndTime = DateTime.Now.AddDays(1).Ticks;
			MemServer.MemExchange.Add(entry);

			SendExchange(s_, PACKET.X2G_IT_EXCHANGE_SALE_REGISTRATION_ACK, new List<CServerExchangeItem> { entry });
			SendMoney(s_);
		}

		// Raw: uint exchange pk, uint price (as the buyer saw it). The item goes to the buyer; the
		// seller takes the money when receiving the sale.
		private void OnExchangeBuy(CServerSession s_, CNewMassage m_)
		{
			uint exchangepk = m_ - (uint)0;
			uint price = m_ - (uint)0;
			if (false == Playing(s_, PACKET.X2G_IT_EXCHANGE_BUY_ITEM_REQ))
				return;

			ExpireSales();
			CServerCharacter c = s_.MemCharacter;
			CServerExchangeItem entry = MemServer.MemExchange.Find(p => p.MemExchangePk == exchangepk);
			RESULT_T result = RESULT_T.SUCCESS;
			if (null == entry || 1 != entry.MemState || entry.MemSeller == c)
				result = RESULT_T.ERR_ITEM_BUY_ITEM_NOT_FOUND;
			else if (price != entry.MemPrice)
				result = RESULT_T.ERR_ITEM_BUY_FAILED_TO_ALL_ITEM;
			else if (c.MemMoney < entry.MemPrice)
				result = RESULT_T.ERR_NEED_MONEY;
			else if (c.IsInventoryFull)
				result = RESULT_T.ERR_ITEM_BUY_NOT_EMPTY_SLOT;
			if (RESULT_T.SUCCESS != result)
			{
				Fail(s_, PACKET.X2G_IT_EXCHANGE_BUY_ITEM_REQ, result, "can't buy sale " + exchangepk + " for " + price);
				return;
			}

			c.MemMoney -= (int)entry.MemPrice;
			entry.MemItem.MemItemIndex = CGameServer.NextItemIndex();
			c.MemItems.Add(entry.MemItem);
			entry.MemBuyer = c;
			entry.MemState = 2;
			entry.MemKnow = 0;

			SendExchange(s_, PACKET.X2G_IT_EXCHANGE_BUY_ITEM_ACK, new List<CServerExchangeItem> { entry });
			SendInsertItems(s_, new List<CServerItem> { entry.MemItem });
			SendMoney(s_);
		}

		// Raw: uint exchange pk. The item comes back to the seller's inventory.
		private void OnExchangeCancel(CServerSession s_, CNewMassage m_)
		{
			uint exchangepk = m_ - (uint)0;
			if (false == Playing(s_, PACKET.X2G_IT_EXCHANGE_SALE_CANCEL_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			CServerExchangeItem entry = MySales(c).Find(p => p.MemExchangePk == exchangepk);
			if (null == entry || 1 != entry.MemState || c.IsInventoryFull)
			{
				Fail(s_, PACKET.X2G_IT_EXCHANGE_SALE_CANCEL_REQ, null == entry || 1 != entry.MemState ? RESULT_T.ERR_ITEM_BUY_ITEM_NOT_FOUND : RESULT_T.ERR_FULL_INVENTORY,
					"can't take back sale " + exchangepk);
				return;
			}

			entry.MemState = 4;
			MemServer.MemExchange.Remove(entry);
			c.MemItems.Add(entry.MemItem);
			SendExchange(s_, PACKET.X2G_IT_EXCHANGE_SALE_CANCEL_ACK, new List<CServerExchangeItem> { entry });
			SendInsertItems(s_, new List<CServerItem> { entry.MemItem });
		}

		// Raw: uint exchange pk, byte sale state. A sold entry gives the seller its price, a timed-out
		// one its item back.
		private void OnExchangeReceipt(CServerSession s_, CNewMassage m_)
		{
			uint exchangepk = m_ - (uint)0;
			byte state = m_ - (byte)0;
			if (false == Playing(s_, PACKET.X2G_IT_EXCHANGE_RECEIPT_ITEM_REQ))
				return;

			CServerCharacter c = s_.MemCharacter;
			CServerExchangeItem entry = MySales(c).Find(p => p.MemExchangePk == exchangepk);
			if (null == entry || 1 == entry.MemState || (3 == entry.MemState && c.IsInventoryFull))
			{
				Fail(s_, PACKET.X2G_IT_EXCHANGE_RECEIPT_ITEM_REQ, null == entry || 1 == entry.MemState ? RESULT_T.ERR_ITEM_BUY_ITEM_NOT_FOUND : RESULT_T.ERR_FULL_INVENTORY,
					"nothing to receive from sale " + exchangepk);
				return;
			}

			MemServer.MemExchange.Remove(entry);
			entry.MemKnow = 1;
			SendExchange(s_, PACKET.X2G_IT_EXCHANGE_RECEIPT_ITEM_ACK, new List<CServerExchangeItem> { entry });
			if (2 == entry.MemState)
			{
				c.MemMoney += (int)entry.MemPrice;
				SendMoney(s_);
			}
			else
			{
				c.MemItems.Add(entry.MemItem);
				SendInsertItems(s_, new List<CServerItem> { entry.MemItem });
			}
		}

		// The sales that ended since the seller last looked; they count as seen from now on.
		private void OnExchangeKnow(CServerSession s_, CNewMassage m_)
		{
			if (false == Playing(s_, PACKET.X2G_IT_EXCHANGE_KNOW_CHECK_REQ))
				return;

			List<CServerExchangeItem> ended = MySales(s_.MemCharacter).FindAll(p => 0 == p.MemKnow);
			SendExchange(s_, PACKET.X2G_IT_EXCHANGE_KNOW_CHECK_ACK, ended);
			foreach (CServerExchangeItem entry in ended)
				entry.MemKnow = 1;
		}
		#endregion
	}
}
