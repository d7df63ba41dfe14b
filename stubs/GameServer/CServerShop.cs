// Stand-in for the game server: the shop catalogue, the sell prices and the gacha boxes.
using System.Collections.Generic;

namespace GameServer
{
	public class CServerShop
	{
		public Dictionary<ushort, CServerShopItem> MemItems = new Dictionary<ushort, CServerShopItem>();
		public Dictionary<ushort, int> MemSellPrices = new Dictionary<ushort, int>();
		public Dictionary<ushort, CServerGacha> MemGachas = new Dictionary<ushort, CServerGacha>();

		public CServerShopItem AddItem(ushort shopcode_, ushort itemcode_, int price_, byte count_ = 1, bool stack_ = false)
		{
			CServerShopItem entry = new CServerShopItem();
			entry.MemItemCode = itemcode_;
			entry.MemPrice = price_;
			entry.MemCount = count_;
			entry.MemStack = stack_;
			MemItems[shopcode_] = entry;
			return entry;
		}

		public CServerGacha AddGacha(ushort code_, int price_)
		{
			CServerGacha gacha = new CServerGacha();
			gacha.MemCode = code_;
			gacha.MemPrice = price_;
			MemGachas[code_] = gacha;
			return gacha;
		}

		public CServerShopItem Find(ushort shopcode_)
		{
			CServerShopItem entry;
			return MemItems.TryGetValue(shopcode_, out entry) ? entry : null;
		}

		// Its own sell price when one is set, else half the lowest money price the shop asks for the
		// item, else nothing.
		public int GetSellPrice(ushort itemcode_)
		{
			int price;
			if (MemSellPrices.TryGetValue(itemcode_, out price))
				return price;

			int lowest = -1;
			foreach (CServerShopItem entry in MemItems.Values)
			{
				if (entry.MemItemCode != itemcode_ || 0 != entry.MemCashPrice || 0 == entry.MemCount)
					continue;
				int each = entry.MemPrice / entry.MemCount;
				if (lowest < 0 || each < lowest)
					lowest = each;
			}
			return lowest < 0 ? 0 : lowest / 2;
		}
	}
}
