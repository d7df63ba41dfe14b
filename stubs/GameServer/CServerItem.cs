// Stand-in for the game server: one item a character owns, in the inventory or worn.
using System.Collections.Generic;

namespace GameServer
{
	public class CServerItem
	{
		public uint MemItemIndex;
		public ushort MemItemCode;
		public byte MemCount = 1;
		// 0 while in the inventory, else the part it is worn on.
		public byte MemEquipPart;
		// Who wears it: 0 for the character itself, else the pk of the card (mercenary).
		public uint MemOwnerPk;
		public byte MemEnchant;
		public byte MemGrade;
		// Out of 5, as the client shows it.
		public byte MemDurability = 5;
		public byte[] MemOptionCodes = new byte[5];
		public ushort[] MemOptionValues = new ushort[5];
		public long MemEndTime;

		public bool IsEquipped { get { return 0 != MemEquipPart; } }

		public _stItemData ToData()
		{
			_stItemData data = new _stItemData();
			data.itemindex_ = MemItemIndex;
			data.itemcode_ = MemItemCode;
			data.equippart_ = MemEquipPart;
			data.itemcount_ = MemCount;
			data.enchantslot_ = MemEnchant;
			data.itemslot1 = MemOptionCodes[0];
			data.itemslotvlue1 = MemOptionValues[0];
			data.itemslot2 = MemOptionCodes[1];
			data.itemslotvlue2 = MemOptionValues[1];
			data.itemslot3 = MemOptionCodes[2];
			data.itemslotvlue3 = MemOptionValues[2];
			data.itemslot4 = MemOptionCodes[3];
			data.itemslotvlue4 = MemOptionValues[3];
			data.itemslot5 = MemOptionCodes[4];
			data.itemslotvlue5 = MemOptionValues[4];
			data.grade = MemGrade;
			data.durability = MemDurability;
			data.pk_ = MemOwnerPk;
			data.endtime = MemEndTime;
			return data;
		}

		public _stEquipData ToEquipData()
		{
			_stEquipData data = new _stEquipData();
			data.itemcode_ = MemItemCode;
			data.enchant_ = MemEnchant;
			data.grade_ = MemGrade;
			data.durability_ = MemDurability;
			data.itemopcode1_ = MemOptionCodes[0];
			data.valueprob1_ = MemOptionValues[0];
			data.itemopcode2_ = MemOptionCodes[1];
			data.valueprob2_ = MemOptionValues[1];
			data.itemopcode3_ = MemOptionCodes[2];
			data.valueprob3_ = MemOptionValues[2];
			data.itemopcode4_ = MemOptionCodes[3];
			data.valueprob4_ = MemOptionValues[3];
			data.itemopcode5_ = MemOptionCodes[4];
			data.valueprob5_ = MemOptionValues[4];
			return data;
		}

		public static List<_stItemData> ToDataList(IEnumerable<CServerItem> items_)
		{
			List<_stItemData> list = new List<_stItemData>();
			foreach (CServerItem item in items_)
				list.Add(item.ToData());
			return list;
		}
	}
}
