// Stand-in for the game server: one item put up for sale on the exchange.
using System;

namespace GameServer
{
	public class CServerExchangeItem
	{
		public uint MemExchangePk;
		public CServerCharacter MemSeller;
		public CServerCharacter MemBuyer;
		public CServerItem MemItem;
		public uint MemPrice;
		// 1 on sale, 2 sold, 3 time over, 4 taken back.
		public byte MemState = 1;
		public long MemEndTime;
		// 0 until the seller has seen how the sale ended.
		public byte MemKnow = 1;

		public _stExchangeItem_Info ToData()
		{
			_stExchangeItem_Info data = new _stExchangeItem_Info();
			data.exchangepk_ = MemExchangePk;
			data.itemcode_ = MemItem.MemItemCode;
			data.grade = MemItem.MemGrade;
			data.enchant = MemItem.MemEnchant;
			data.itemopcode1 = MemItem.MemOptionCodes[0];
			data.valueprob1 = MemItem.MemOptionValues[0];
			data.itemopcode2 = MemItem.MemOptionCodes[1];
			data.valueprob2 = MemItem.MemOptionValues[1];
			data.itemopcode3 = MemItem.MemOptionCodes[2];
			data.valueprob3 = MemItem.MemOptionValues[2];
			data.saleprice_ = MemPrice;
			data.salestate_ = MemState;
			// The client counts the end in seconds from 1970-01-01 09:00, local time.
			data.endtime_ = (long)(new DateTime(MemEndTime) - new DateTime(1970, 1, 1, 9, 0, 0)).TotalSeconds;
			data.know_ = MemKnow;
			return data;
		}
	}
}
