using System.Collections.Generic;

namespace ObleBex
{
	/// <summary>
	/// The own character's items: the bag (MemInven, keyed by item index), the hero's worn gear
	/// (MemEquip, keyed by equip part) and the sums the windows and battles read off an item (its
	/// table stats plus enchant plus the option slots).
	/// </summary>
	public class CInventoryManager
	{
		/// <summary>
		/// Item codes of the stackables counted on their own.
		/// </summary>
		public const int SweepTicketCode = 10710;
		public const int GoldKeyCode = 10904;

		private static CInventoryManager Instance;

		public CInventoryData MemInven = new CInventoryData();
		public CEquipData MemEquip = new CEquipData();
		public CHAR_WORLD_TYPE MemListLoad;

		public static CInventoryManager GetInstance
		{
			get
			{
				if (null == Instance)
				{
					Instance = new CInventoryManager();
				}
				return Instance;
			}
		}

		#region 인벤토리 로드

		/// <summary>
		/// Replaces the bag with the server's list. Codes missing from the item table are skipped.
		/// </summary>
		public void LoadInventory(uint charpk_, List<_stItemData> items_)
		{
			MemInven.DeleteAll();
			if (null == items_)
			{
				return;
			}

			foreach (_stItemData item_ in items_)
			{
				CBaseItem base_ = COtherXMLParser.GetInstance.GetItemData((int)item_.itemcode_);
				if (null == base_)
				{
					continue;
				}
				MemInven.AddItem(base_, item_.equippart_, item_.itemindex_, item_.itemcount_, item_.enchantslot_,
					item_.itemslot1, item_.itemslot2, item_.itemslot3, item_.itemslot4, item_.itemslot5,
					item_.itemslotvlue1, item_.itemslotvlue2, item_.itemslotvlue3, item_.itemslotvlue4, item_.itemslotvlue5,
					item_.durability, item_.grade, item_.pk_, false);
			}
		}

		/// <summary>
		/// Replaces everything worn, by the hero (pk_ 0) and by the soldiers (pk_ of the soldier),
		/// and the hero's gear by part.
		/// </summary>
		public void LoadEquip(uint charpk_, List<_stItemData> items_)
		{
			CPlayerManager.GetInstance.MyPlayerData.SetData(null == items_ ? new List<_stItemData>() : new List<_stItemData>(items_));
			LoadInventoryNoPacket();
		}

		/// <summary>
		/// Rebuilds the hero's gear by part from the worn list, which the equip and option replies
		/// keep current, and takes worn items out of the bag, without asking the server.
		/// </summary>
		public void LoadInventoryNoPacket()
		{
			RemoveWornAndSpent();
			MemEquip.GetAllEquip().Clear();

			foreach (KeyValuePair<_stItemData, CEquipItem> worn_ in HeroWorn())
			{
				_stItemData item_ = worn_.Key;
				CEquipItem base_ = worn_.Value;
				MemEquip.AddEquipItem(base_, (byte)base_.MemEquipPart, item_.itemindex_, item_.itemcount_, item_.enchantslot_,
					item_.itemslot1, item_.itemslot2, item_.itemslot3, item_.itemslot4, item_.itemslot5,
					item_.itemslotvlue1, item_.itemslotvlue2, item_.itemslotvlue3, item_.itemslotvlue4, item_.itemslotvlue5,
					item_.durability, item_.grade, item_.pk_);
			}
		}

		/// <summary>
		/// 3D names of the hero's worn weapon and armour, as the loader dresses the model.
		/// </summary>
		public void GetHeroWear(out string weapon_, out string armor_)
		{
			weapon_ = string.Empty;
			armor_ = string.Empty;
			foreach (KeyValuePair<_stItemData, CEquipItem> worn_ in HeroWorn())
			{
				if (CBaseItem.eEquipType.WEAPON == worn_.Value.MemEquipType)
				{
					weapon_ = worn_.Value.MemItem3DName;
				}
				else if (CBaseItem.eEquipType.ARMOR == worn_.Value.MemEquipType)
				{
					armor_ = worn_.Value.MemItem3DName;
				}
			}
		}

		// The hero's worn items (pk_ 0) with their rows of the item table; codes that are not
		// equipment there are left out.
		private static IEnumerable<KeyValuePair<_stItemData, CEquipItem>> HeroWorn()
		{
			List<_stItemData> worn_ = CPlayerManager.GetInstance.MyPlayerData.equipData;
			if (null == worn_)
			{
				yield break;
			}

			foreach (_stItemData item_ in worn_)
			{
				if (0 != item_.pk_)
				{
					continue;
				}
				CEquipItem base_ = COtherXMLParser.GetInstance.GetItemData((int)item_.itemcode_) as CEquipItem;
				if (null != base_)
				{
					yield return new KeyValuePair<_stItemData, CEquipItem>(item_, base_);
				}
			}
		}

		#endregion

		#region 아이템 제거

		/// <summary>
		/// Takes an item out for good: from the bag, or from whoever wears it.
		/// </summary>
		public void DestroyItem(ulong charpk_, uint itemindex_)
		{
			if (MemInven.DeleteItem(itemindex_))
			{
				return;
			}
			RemoveWorn(itemindex_);
		}

		/// <summary>
		/// Sold count_ of the item: the stack shrinks by that much and goes when nothing is left
		/// (a count of 0, as equipment has, sells the whole item). The gold comes with the reply.
		/// </summary>
		public void SellItem(ulong charid_, uint itemindex_, byte count_)
		{
			COwnItem item_ = MemInven.FindItemByIndexNum(itemindex_);
			if (null == item_)
			{
				return;
			}

			if (0 == count_ || count_ >= item_.MemCount)
			{
				MemInven.DeleteItem(itemindex_);
			}
			else
			{
				item_.MemCount = (byte)(item_.MemCount - count_);
			}
		}

		/// <summary>
		/// Drops from the bag the items now worn (an equip reply leaves them there) and the used-up
		/// stacks (count 0), so the bag count the windows compare with the capacity is right.
		/// </summary>
		public void MyInvenItemCountCheck()
		{
			RemoveWornAndSpent();
		}

		/// <summary>
		/// Before mailed items come in, worn items and used-up stacks leave the bag, so the mail's
		/// items are counted against free places only.
		/// </summary>
		public void MaillItemDataClear()
		{
			RemoveWornAndSpent();
		}

		/// <summary>
		/// Whether count_ of item code_ fits: into an owned stack of the same code with room left
		/// (stacks hold up to the item's bunch size and at most 255), or into a free bag slot.
		/// </summary>
		public bool IsEnableAddItem(long code_, long count_)
		{
			CBaseItem base_ = COtherXMLParser.GetInstance.GetItemData((int)code_);
			if (null != base_ && !(base_ is CEquipItem))
			{
				int bunch_ = base_.MemItemBunch > 0 ? System.Math.Min(base_.MemItemBunch, byte.MaxValue) : byte.MaxValue;
				foreach (COwnItem item_ in MemInven.MemInven.Values)
				{
					if (item_.MemBaseItem != null && item_.MemBaseItem.MemItemCode == base_.MemItemCode
						&& item_.MemCount + count_ <= bunch_)
					{
						return true;
					}
				}
			}
			return MemInven.MemInven.Count < Global.GetInstance.Inventory;
		}

		private void RemoveWornAndSpent()
		{
			HashSet<uint> worn_ = new HashSet<uint>();
			List<_stItemData> equip_ = CPlayerManager.GetInstance.MyPlayerData.equipData;
			if (null != equip_)
			{
				foreach (_stItemData item_ in equip_)
				{
					worn_.Add(item_.itemindex_);
				}
			}

			List<uint> spent_ = new List<uint>();
			foreach (KeyValuePair<uint, COwnItem> node_ in MemInven.MemInven)
			{
				COwnItem item_ = node_.Value;
				if (worn_.Contains(node_.Key)
					|| (null != item_.MemBaseItem && item_.MemBaseItem.MemItemType == CBaseItem.eItemType.ETC && 0 == item_.MemCount))
				{
					spent_.Add(node_.Key);
				}
			}
			foreach (uint key_ in spent_)
			{
				MemInven.DeleteItem(key_);
			}
		}

		private void RemoveWorn(uint itemindex_)
		{
			List<_stItemData> worn_ = CPlayerManager.GetInstance.MyPlayerData.equipData;
			if (null != worn_)
			{
				worn_.RemoveAll(p => p.itemindex_ == itemindex_);
			}

			Dictionary<CBaseItem.eEquipType, COwnItem> parts_ = MemEquip.GetAllEquip();
			List<CBaseItem.eEquipType> remove_ = new List<CBaseItem.eEquipType>();
			foreach (KeyValuePair<CBaseItem.eEquipType, COwnItem> node_ in parts_)
			{
				if (node_.Value.MemItemIndex == itemindex_)
				{
					remove_.Add(node_.Key);
				}
			}
			foreach (CBaseItem.eEquipType part_ in remove_)
			{
				parts_.Remove(part_);
			}
		}

		/// <summary>
		/// Items of the stackable codes in the bag, summed over their stacks.
		/// </summary>
		public int GetTotalSweepCount
		{
			get { return CountItem(SweepTicketCode); }
		}

		public int GetTotalGoldKeyCount
		{
			get { return CountItem(GoldKeyCode); }
		}

		private int CountItem(int code_)
		{
			int count_ = 0;
			foreach (COwnItem item_ in MemInven.MemInven.Values)
			{
				if (null != item_.MemBaseItem && item_.MemBaseItem.MemItemCode == code_)
				{
					count_ += item_.MemCount;
				}
			}
			return count_;
		}

		#endregion

		#region 옵션

		/// <summary>
		/// Sum of the values of the option slots that hold option_, over all five slots.
		/// </summary>
		private float OptionSum(COwnItem data_, byte option_)
		{
			if (null == data_)
			{
				return 0f;
			}

			float value_ = 0f;
			if (data_.MemItemslot1 == option_) value_ += data_.MemItemslotvlue1;
			if (data_.MemItemslot2 == option_) value_ += data_.MemItemslotvlue2;
			if (data_.MemItemslot3 == option_) value_ += data_.MemItemslotvlue3;
			if (data_.MemItemslot4 == option_) value_ += data_.MemItemslotvlue4;
			if (data_.MemItemslot5 == option_) value_ += data_.MemItemslotvlue5;
			return value_;
		}

		public int OptionHpData(COwnItem data_)
		{
			return (int)OptionSum(data_, eInventoryItemOption.Str);
		}

		public int OptionAttackData(COwnItem data_)
		{
			return (int)OptionSum(data_, eInventoryItemOption.Agi);
		}

		public int OptionDefaultData(COwnItem data_)
		{
			return (int)OptionSum(data_, eInventoryItemOption.Int);
		}

		/// <summary>
		/// Attack speed option in percent: 10 means actions come 10% sooner.
		/// </summary>
		public float OptionAtSpeedData(COwnItem data_)
		{
			return OptionSum(data_, eInventoryItemOption.Min);
		}

		#endregion

		#region 아이템 능력치

		/// <summary>
		/// The table row of an equipment item with its stats, or null for anything else.
		/// </summary>
		private CEquipItem GetEquip(COwnItem data_)
		{
			if (null == data_)
			{
				return null;
			}
			CEquipItem equip_ = data_.MemBaseItem as CEquipItem;
			return (null == equip_ || null == equip_.MemEquipStats) ? null : equip_;
		}

		/// <summary>
		/// Table hp plus the hp option.
		/// </summary>
		public int ItemTotalHp(COwnItem data_)
		{
			CEquipItem equip_ = GetEquip(data_);
			int hp_ = (null == equip_) ? 0 : (int)equip_.MemEquipStats.MemHp;
			return hp_ + OptionHpData(data_);
		}

		/// <summary>
		/// Table attack plus the enchant bonus per level, the plus attack and the attack option.
		/// </summary>
		public int ItemTotalAttack(COwnItem data_)
		{
			CEquipItem equip_ = GetEquip(data_);
			int attack_ = 0;
			if (null != equip_)
			{
				attack_ = (int)(equip_.MemEquipStats.MemAttack + (long)data_.MemEnchantSlot * equip_.MemEquipStats.MemEnchantAttack
					+ equip_.MemEquipStats.MemPlusAttack);
			}
			return attack_ + OptionAttackData(data_);
		}

		/// <summary>
		/// Table defence plus the enchant bonus per level, the plus defence and the defence option.
		/// </summary>
		public int ItemTotalDefault(COwnItem data_)
		{
			CEquipItem equip_ = GetEquip(data_);
			int defence_ = 0;
			if (null != equip_)
			{
				defence_ = (int)(equip_.MemEquipStats.MemDefence + (long)data_.MemEnchantSlot * equip_.MemEquipStats.MemEnchanDefence
					+ equip_.MemEquipStats.MemPlusDefence);
			}
			return defence_ + OptionDefaultData(data_);
		}

		public int ItmeHp(COwnItem data_)
		{
			return ItemTotalHp(data_);
		}

		public int ItemAttack(COwnItem data_)
		{
			return ItemTotalAttack(data_);
		}

		public int ItemDefault(COwnItem data_)
		{
			return ItemTotalDefault(data_);
		}

		/// <summary>
		/// Attack speed as a fraction: a 10% option gives 0.1.
		/// </summary>
		public float ItmeAtSpeed(COwnItem data_)
		{
			return OptionAtSpeedData(data_) * 0.01f;
		}

		/// <summary>
		/// Evasion in percent: table evasion plus the miss option.
		/// </summary>
		public float ItemEvasion(COwnItem data_)
		{
			CEquipItem equip_ = GetEquip(data_);
			return ((null == equip_) ? 0f : (float)equip_.MemEquipStats.MemEva) + OptionSum(data_, eInventoryItemOption.Miss);
		}

		/// <summary>
		/// Accuracy in percent: table hit plus the hit option.
		/// </summary>
		public float ItemHit(COwnItem data_)
		{
			CEquipItem equip_ = GetEquip(data_);
			return ((null == equip_) ? 0f : (float)equip_.MemEquipStats.MemHit) + OptionSum(data_, eInventoryItemOption.Hit);
		}

		/// <summary>
		/// Critical damage in percent: table critical multiple plus the luck option.
		/// </summary>
		public float ItemCriticalAt(COwnItem data_)
		{
			CEquipItem equip_ = GetEquip(data_);
			return ((null == equip_) ? 0f : (float)equip_.MemEquipStats.MemCriticalMultiple) + OptionSum(data_, eInventoryItemOption.Luk);
		}

		/// <summary>
		/// Critical chance in percent: table critical plus the critical option.
		/// </summary>
		public float ItemCriticalProbability(COwnItem data_)
		{
			CEquipItem equip_ = GetEquip(data_);
			return ((null == equip_) ? 0f : (float)equip_.MemEquipStats.MemCritical) + OptionSum(data_, eInventoryItemOption.Cri);
		}

		#endregion
	}
}
