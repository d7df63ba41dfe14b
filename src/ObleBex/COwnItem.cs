namespace ObleBex
{
	/// <summary>
	/// One item the player (or a friend, or a soldier) owns: its table row, its unique index, the
	/// stack count, enchant level, the five option slots (MemItemslotN holds an
	/// eInventoryItemOption code, MemItemslotvlueN its value), durability, grade (eItemGrade) and
	/// the pk of the soldier wearing it (0 for the hero or an unworn item).
	/// </summary>
	public class COwnItem
	{
		/// <summary>
		/// Values of the equip part byte: 0 in the bag, EQUIP when worn.
		/// </summary>
		public enum ItemSlotType
		{
			EQUIP = 1,
		}

		public CBaseItem MemBaseItem;
		public byte MemSlot;
		public uint MemItemIndex;
		public byte MemCount;
		public uint MemEnchantSlot;

		public byte MemItemslot1;
		public byte MemItemslot2;
		public byte MemItemslot3;
		public byte MemItemslot4;
		public byte MemItemslot5;
		public uint MemItemslotvlue1;
		public uint MemItemslotvlue2;
		public uint MemItemslotvlue3;
		public uint MemItemslotvlue4;
		public uint MemItemslotvlue5;

		public byte MemDurability;
		public byte MemGrade;
		public uint MemCharPk;
		public bool MemNewItem;

		public COwnItem()
		{
		}

		public COwnItem(COwnItem data_)
		{
			if (null == data_)
			{
				return;
			}
			MemBaseItem = data_.MemBaseItem;
			MemSlot = data_.MemSlot;
			MemItemIndex = data_.MemItemIndex;
			MemCount = data_.MemCount;
			MemEnchantSlot = data_.MemEnchantSlot;
			MemItemslot1 = data_.MemItemslot1;
			MemItemslot2 = data_.MemItemslot2;
			MemItemslot3 = data_.MemItemslot3;
			MemItemslot4 = data_.MemItemslot4;
			MemItemslot5 = data_.MemItemslot5;
			MemItemslotvlue1 = data_.MemItemslotvlue1;
			MemItemslotvlue2 = data_.MemItemslotvlue2;
			MemItemslotvlue3 = data_.MemItemslotvlue3;
			MemItemslotvlue4 = data_.MemItemslotvlue4;
			MemItemslotvlue5 = data_.MemItemslotvlue5;
			MemDurability = data_.MemDurability;
			MemGrade = data_.MemGrade;
			MemCharPk = data_.MemCharPk;
			MemNewItem = data_.MemNewItem;
		}

		/// <summary>
		/// An item from the server fields, with slot_ the bag slot or equip part it sits in.
		/// </summary>
		public COwnItem(CBaseItem baseItem_, byte slot_, uint itemIndex_, byte count_, uint enchantslot_,
			byte itemslot1_, byte itemslot2_, byte itemslot3_, byte itemslot4_, byte itemslot5_,
			uint itemslotvlue1_, uint itemslotvlue2_, uint itemslotvlue3_, uint itemslotvlue4_, uint itemslotvlue5_,
			byte durability_, byte grade_, uint pk_, bool new_ = false)
			: this(baseItem_, itemIndex_, count_, enchantslot_, itemslot1_, itemslot2_, itemslot3_, itemslot4_, itemslot5_,
				itemslotvlue1_, itemslotvlue2_, itemslotvlue3_, itemslotvlue4_, itemslotvlue5_, durability_, grade_, pk_, new_)
		{
			MemSlot = slot_;
		}

		/// <summary>
		/// The same without a slot.
		/// </summary>
		public COwnItem(CBaseItem baseItem_, uint itemIndex_, byte count_, uint enchantslot_,
			byte itemslot1_, byte itemslot2_, byte itemslot3_, byte itemslot4_, byte itemslot5_,
			uint itemslotvlue1_, uint itemslotvlue2_, uint itemslotvlue3_, uint itemslotvlue4_, uint itemslotvlue5_,
			byte durability_, byte grade_, uint pk_, bool new_)
		{
			MemBaseItem = baseItem_;
			MemItemIndex = itemIndex_;
			MemCount = count_;
			MemEnchantSlot = enchantslot_;
			MemItemslot1 = itemslot1_;
			MemItemslot2 = itemslot2_;
			MemItemslot3 = itemslot3_;
			MemItemslot4 = itemslot4_;
			MemItemslot5 = itemslot5_;
			MemItemslotvlue1 = itemslotvlue1_;
			MemItemslotvlue2 = itemslotvlue2_;
			MemItemslotvlue3 = itemslotvlue3_;
			MemItemslotvlue4 = itemslotvlue4_;
			MemItemslotvlue5 = itemslotvlue5_;
			MemDurability = durability_;
			MemGrade = grade_;
			MemCharPk = pk_;
			MemNewItem = new_;
		}

		/// <summary>
		/// A worn item of someone else (a friend or a friend's soldier) as the server describes
		/// equipment: no index, one of it, worn by pk_.
		/// </summary>
		public COwnItem(uint pk_, CBaseItem baseItem_, _stEquipData equip_)
		{
			MemBaseItem = baseItem_;
			MemSlot = (byte)ItemSlotType.EQUIP;
			MemCount = 1;
			MemEnchantSlot = equip_.enchant_;
			MemItemslot1 = equip_.itemopcode1_;
			MemItemslot2 = equip_.itemopcode2_;
			MemItemslot3 = equip_.itemopcode3_;
			MemItemslot4 = equip_.itemopcode4_;
			MemItemslot5 = equip_.itemopcode5_;
			MemItemslotvlue1 = equip_.valueprob1_;
			MemItemslotvlue2 = equip_.valueprob2_;
			MemItemslotvlue3 = equip_.valueprob3_;
			MemItemslotvlue4 = equip_.valueprob4_;
			MemItemslotvlue5 = equip_.valueprob5_;
			MemDurability = equip_.durability_;
			MemGrade = equip_.grade_;
			MemCharPk = pk_;
		}
	}
}
