/*
 * Stores owned items in a dictionary keyed by item index. AddItem builds an item from loose
 * fields, while RenewalItem builds one from a server item struct. Both insert or replace, then
 * pass the new flag to the inventory GUI manager. Other methods look items up, delete them, swap
 * two entries, find the lowest free byte-sized key, and update enchant, durability or count in
 * place.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObleBex
{
    public class CInventoryData
    {
		public Dictionary<uint, COwnItem> MemInven;

		public CInventoryData()
		{
			MemInven = new Dictionary<uint, COwnItem>();
		}

		public void AddItem(CBaseItem baseItem_, byte slotNum_, uint itemIndex_, byte count_, uint enchantslot_,
byte itemslot1_, byte itemslot2_, byte itemslot3_, byte itemslot4_, byte itemslot5_, uint itemslotvlue1_, uint itemslotvlue2_,
uint itemslotvlue3_, uint itemslotvlue4_, uint itemslotvlue5_, byte durability_, byte grade_ ,uint pk_,bool new_ = true)
		{
			COwnItem item = new COwnItem(baseItem_, slotNum_, itemIndex_, count_, enchantslot_,
				itemslot1_, itemslot2_, itemslot3_, itemslot4_, itemslot5_, itemslotvlue1_, itemslotvlue2_,
itemslotvlue3_, itemslotvlue4_, itemslotvlue5_, durability_, grade_, pk_,new_);

			// Inserts the item or overwrites an existing one, so the same index never appears
			// twice and the last call wins.
			if (!MemInven.ContainsKey(itemIndex_))
			{
				MemInven.Add(itemIndex_, item);
			}
			else
			{
				MemInven[itemIndex_] = item;
			}

			// 정상적으로 추가되면 전체 아이템 갯수 업데이트처리.
			CGUIInventoryMngr.GetInstance.InventoryNewHide(new_);
		}

		public void RenewalItem(_stItemData item_, bool newitem_)
		{
			// Looks up the base item from the parsed item data by its code, then widens the
			// struct's slot values to uint for COwnItem.
			CBaseItem baseItem_ = COtherXMLParser.GetInstance.GetItemData(item_.itemcode_);
			COwnItem newItem_ = new COwnItem(baseItem_
				, item_.itemindex_, item_.itemcount_
				, (uint)item_.enchantslot_
				, item_.itemslot1
				, item_.itemslot2
				, item_.itemslot3
				, item_.itemslot4
				, item_.itemslot5
				, (uint)item_.itemslotvlue1
				, (uint)item_.itemslotvlue2
				, (uint)item_.itemslotvlue3
				, (uint)item_.itemslotvlue4
				, (uint)item_.itemslotvlue5
				, item_.durability
				, item_.grade
				, item_.pk_
				, newitem_);

			if (!MemInven.ContainsKey(item_.itemindex_))
			{
				MemInven.Add(item_.itemindex_, newItem_);
			}
			else
			{
				MemInven[item_.itemindex_] = newItem_;
			}

			// 정상적으로 추가되면 전체 아이템 갯수 업데이트처리.
			CGUIInventoryMngr.GetInstance.InventoryNewHide(newitem_);
		}

		public COwnItem FindItemByIndexNum(uint indexNum_)
		{
			if (!MemInven.ContainsKey(indexNum_))
			{
				return null;
			}
			return MemInven[indexNum_];
		}

		/// <summary>
		/// Returns the item at position count_ in the dictionary's enumeration order, which need
		/// not match key order. A negative count_, or one equal to or past the item count, gives
		/// null.
		/// </summary>
		public COwnItem FindItemByCount(int count_)
		{
			for (int i = 0; i < MemInven.Values.Count; i = i + 1)
			{
				if (i == count_)
				{
					return MemInven.Values.ElementAt(i);
				}
			}
			return null;
		}

		public bool DeleteItem(uint itemindex)
		{
			if (!MemInven.ContainsKey(itemindex))
			{
				return false;
			}

			// Returns false when the index is absent. Otherwise it returns the result of Remove.
			return MemInven.Remove(itemindex);
		}

		public void DeleteAll()
		{
			MemInven.Clear();
		}

		public void ChangeItem(byte source_, byte dest_)
		{
			// Here the byte slot numbers are used as keys, widened to uint.
			bool sourceResult_ = MemInven.ContainsKey(source_);
			bool destResult_ = MemInven.ContainsKey(dest_);

			if (!sourceResult_)
			{
				return;
			}

			// When both entries exist, the code copies both items, removes both keys and re-adds
			// them swapped. For example, if 2 holds A and 5 holds B, afterwards 5 holds a copy of
			// A and 2 holds a copy of B.
			if (sourceResult_ && destResult_)
			{
				COwnItem source = new COwnItem(MemInven[source_]);
				COwnItem dest = new COwnItem(MemInven[dest_]);
				DeleteItem(source_);
				DeleteItem(dest_);
				MemInven.Add(dest_, source);
				MemInven.Add(source_, dest);
			}
			else
			{
				// When only the source exists, the same object moves to dest. It is added before
				// the source is deleted, so MemInven[source_] is still readable here.
				MemInven.Add(dest_, MemInven[source_]);
				DeleteItem(source_);
			}
		}

		public byte? GetFristEmptySlot()
		{
			if (MemInven == null)
			{
				return null;
			}
			else if (MemInven.Keys.Count <= 0)
			{
				// An empty inventory yields slot 0.
				return 0;
			}
			else
			{
				uint[] keys = new uint[MemInven.Keys.Count];
				MemInven.Keys.CopyTo(keys, 0);

				Array.Sort(keys);

				// Walks the sorted keys from slot 0 until it finds a gap. For example, keys
				// {0,1,2,5} give 3, {0,1,2} give 3, and {3,4} give 0. When slots 0 to 255 are all
				// taken there is no byte slot left, so null is returned.
				int key = 0;
				for (int i = 0; i < keys.Length; i++)
				{
					if (key < keys[i])
					{
						break;
					}
					key = (int)keys[i] + 1;
				}

				if (key > byte.MaxValue)
				{
					return null;
				}

				return byte.Parse(key.ToString());
			}
		}

		public bool ItemEnchantSuccess(uint itemindex_, uint enchantcount_, byte durability_)
		{
			bool sourceResult_ = MemInven.ContainsKey(itemindex_);

			if (!sourceResult_)
			{
				return false;
			}

			// Overwrites the enchant value and durability of the stored item, and returns false
			// without change when the index is missing.
			MemInven[itemindex_].MemEnchantSlot = enchantcount_;
			MemInven[itemindex_].MemDurability = durability_;

			return true;
		}

        public void ItemEnchantSuccess_Count(uint itemindex_, byte itemcount)
        {
            bool sourceResult_ = MemInven.ContainsKey(itemindex_);

            if (!sourceResult_)
            {
                return;
            }

            // Sets the stack count directly. A missing index is ignored silently.
            MemInven[itemindex_].MemCount = itemcount;
        }
    }
}
