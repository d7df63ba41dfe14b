using System.Collections.Generic;

namespace ObleBex
{
    /// <summary>
    /// Worn gear is keyed by equip part. Quick-use consumables map a consume type to an inventory
    /// item index, and index 0 marks an empty assignment.
    /// </summary>
    public class CEquipData
    {
        enum eEquipState
        {
            ON_EQUIP,
            OFF_EQUIP,
        }

        const int MAX_EQUIPCOUNT = 8;

        // 장착한 장비 구조체
        Dictionary<CBaseItem.eEquipType, COwnItem> MemParts;
        // 장착한 소비장비 구조체
        public Dictionary<CBaseItem.eConsumeEquipType, uint> MemConsumeParts = new Dictionary<CBaseItem.eConsumeEquipType, uint>();
        int iCountDebug = 0;

        public CEquipData()
        {
            Initialize();
        }

        // Getter Setter - 장비 클릭 타입
        public CBaseItem.eConsumeEquipType MemConsumeClickType { get; set; }
        Dictionary<uint, COwnItem> MemSoldierEquip = new Dictionary<uint, COwnItem>();

        public Dictionary<CBaseItem.eEquipType, COwnItem> GetAllEquip()
        {
            // Returns the live dictionary, so changes made by callers affect the worn gear.
            return MemParts;
        }

        public Dictionary<uint, COwnItem> GetSoldierEquip()
        {
            return MemSoldierEquip;
        }

        public Dictionary<CBaseItem.eConsumeEquipType, uint> GetAllConsume()
        {
            return MemConsumeParts;
        }

        public COwnItem GetEquipItem(uint itemindex_)
        {
            // Linear search over the worn parts. Returns null when no worn item has that index.
            foreach (COwnItem item in MemParts.Values)
            {
                if (item.MemItemIndex == itemindex_)
                {
                    return item;
                }
            }
            return null;
        }

        private void Initialize()
        {
            MemParts = new Dictionary<CBaseItem.eEquipType, COwnItem>();
        }

        public bool isEmpty(CBaseItem.eEquipType part_)
        {
            if (!MemParts.ContainsKey(part_))
            {
                return true;
            }
            return false;
        }

        public bool isEmptyConsume(CBaseItem.eConsumeEquipType part_)
        {
            // A type with no key and a type mapped to index 0 both count as empty.
            if (MemConsumeParts.ContainsKey(part_) && MemConsumeParts[part_] != 0)
            {
                return false;
            }
            return true;
        }

        // 지정한 소비장비 데이터 추가
        public void InsertConsumeData(uint itemIndex_)
        {
            // 지정한 타입과 겹칠 시 지정했던 아이템 제거
            if (MemConsumeClickType != 0)
            {
                // Choosing the item that is already assigned to the clicked type clears that type
                // to 0, so the same action toggles. This is checked only when the click type is
                // not the enum's zero value.
                if (MemConsumeParts.ContainsKey(MemConsumeClickType))
                {
                    if (itemIndex_ == MemConsumeParts[MemConsumeClickType])
                    {
                        MemConsumeParts[MemConsumeClickType] = 0;
                        return;
                    }
                }
            }

            // 이미 지정한 아이템일 경우 지운 후 지정한 유형에 추가.
            foreach (KeyValuePair<CBaseItem.eConsumeEquipType, uint> conSumeItem_ in MemConsumeParts)
            {
                // An index may sit under only one type, so its old entry is removed first. The
                // break right after Remove matters: changing a Dictionary during foreach throws on
                // the next step.
                if (itemIndex_ == conSumeItem_.Value)
                {
                    MemConsumeParts.Remove(conSumeItem_.Key);
                    break;
                }
            }
            // The indexer adds or overwrites, so this works whether or not the type already had an
            // entry.
            MemConsumeParts[MemConsumeClickType] = itemIndex_;
        }

        // 지정한 소비장비 데이터 추가
        public void InsertConsumeData(uint itemIndex_, CBaseItem.eConsumeEquipType type_)
        {
            // Sets the type directly, with no check for the same index under another type.
            MemConsumeParts[type_] = itemIndex_;
        }


        // 장비착용 레벨 체크
        public bool CompareEquipLevelLimit(uint itemindex_)
        {
            CInventoryData InvenData = CInventoryManager.GetInstance.MemInven;
            COwnItem item_ = InvenData.FindItemByIndexNum(itemindex_);
            // Returns false when the item is not in the inventory, and when the player's level is
            // below the item's use level. An equal level passes.
            if (item_ == null)
            {
                return false;
            }
            if (CPlayerManager.GetInstance.MyPlayerData.GetLevel() < item_.MemBaseItem.MemUseLevel)
            {
                return false;
            }
            return true;
        }

        // 장비착용 데이터 추가

        public void AddEquipItem(CBaseItem baseItem_, byte EquipPart_, uint itemIndex_, byte count_, uint enchantslot_,
byte itemslot1_, byte itemslot2_, byte itemslot3_, byte itemslot4_, byte itemslot5_, uint itemslotvlue1_, uint itemslotvlue2_,
uint itemslotvlue3_, uint itemslotvlue4_, uint itemslotvlue5_, byte durability_, byte grade_, uint pk_)
        {
            iCountDebug++;
            COwnItem item = new COwnItem(baseItem_, EquipPart_, itemIndex_, count_, enchantslot_,
                itemslot1_, itemslot2_, itemslot3_, itemslot4_, itemslot5_, itemslotvlue1_, itemslotvlue2_,
itemslotvlue3_, itemslotvlue4_, itemslotvlue5_, durability_, grade_, pk_, false);

            // A part holds one item; equipping to an occupied part replaces what was there.
            if (isEmpty((CBaseItem.eEquipType)EquipPart_))
            {
                MemParts.Add((CBaseItem.eEquipType)EquipPart_, item);
            }
            else
            {
                MemParts[(CBaseItem.eEquipType)EquipPart_] = item;
            }
        }

		public COwnItem FindEquipItem(uint itemindex_)
		{
			foreach(KeyValuePair<CBaseItem.eEquipType,COwnItem> item in MemParts)
			{
				if(item.Value.MemItemIndex == itemindex_)
				{
					return item.Value;
				}
			}
			return null;
		}

        // 장비해제 데이터 추가
        public void UnEquipItem(CBaseItem baseItem_, byte EquipPart_, uint itemIndex_, byte count_, uint enchantslot_)
        {
            // Remove does nothing when the part is already empty.
            MemParts.Remove((CBaseItem.eEquipType)EquipPart_);

            // 서버에서 리스트를 관리하므로 클라이언트에서도 클라이언트가 가지고있는 리스트에 대해서 해제한거 삭제
            int findIndex_ = -1;
            // Only the first entry in the player's equip list with this index is dropped.
            for (int i = 0; i < CPlayerManager.GetInstance.MyPlayerData.equipData.Count; i++)
            {
                if (CPlayerManager.GetInstance.MyPlayerData.equipData[i].itemindex_ == itemIndex_)
                {
                    findIndex_ = i;
                    break;
                }
            }
            if (findIndex_ >= 0)
            {
                CPlayerManager.GetInstance.MyPlayerData.equipData.RemoveAt(findIndex_);
            }

            _stItemData stData_ = new _stItemData();
            stData_.itemcode_ = (ushort)baseItem_.MemItemCode;
        }

        // 장비창에서 바로 장비해제가 가능한지를 확인, 가능한 아이템이면, 장비착용 처리 후 인벤에도 추가
        public void InsertEquipData(uint itemindex_)
        {
            // 장비창에서 착용한 아이템이 인벤에 없을리 없음.
            CInventoryData InvenData = CInventoryManager.GetInstance.MemInven;
            // The index must be in the inventory, because item_ is used without a null check.
            COwnItem item_ = InvenData.FindItemByIndexNum(itemindex_);

            // 장비창에서 장비해제는 즉시 장비해제가 가능한 아이템이기 때문에 타입 체크가 필요없음.
            if (item_.MemBaseItem.MemItemType != CBaseItem.eItemType.ITEM_EQUIP)
            {
                return;
            }

            // 장비창에서 착용한 아이템이라면 장비고유번호까지 가지고있음.
            // 꼭 필요한 구간은 아님.
            CEquipItem equip_ = item_.MemBaseItem as CEquipItem;
            if (equip_ == null)
            {
                return;
            }

            // 아템은 인벤에있고 이미 장착한 아이템인데 장비창에 다시 또 넣을일이 없음.
            // 혹시 몰라 넣었는지 안넣었는지를 체크
            if (MemParts.ContainsKey(equip_.MemEquipPart))
            {
                // A different index in the same part swaps in the new item. The same index means
                // the item is already worn there, so the call takes it off instead.
                if (itemindex_ != MemParts[equip_.MemEquipPart].MemItemIndex)
                {
                    // 같은 고유번호가 아니라면, 다른 아이템이라면 해당 장비 교체.
                    MemParts[equip_.MemEquipPart] = item_;
                }
                else  // 고유번호를 가지고있는 상태로 아이템이 들어온다는것은 장비해제요청 관련임
                {
                    // 장비해제 해주면 됨.
                    MemParts.Remove(equip_.MemEquipPart);
                }
            }
            else
            {
                // The part is empty, so the item is simply equipped.
                MemParts.Add(equip_.MemEquipPart, item_);
            }
        }

        /// <summary>
        /// Works like InsertEquipData, but the slot comes from TapNumber cast to eEquipType rather
        /// than from the item's own part. Returns true only when the slot ends up holding the item,
        /// and false when it was unequipped or rejected.
        /// </summary>
        public bool testInsertEquipData(uint itemindex_, int TapNumber, COwnItem olddata_)
        {
            // 장비창에서 착용한 아이템이 인벤에 없을리 없음.
            CInventoryData InvenData = CInventoryManager.GetInstance.MemInven;
            // The index must be in the inventory, because item_ is used without a null check.
            COwnItem item_ = InvenData.FindItemByIndexNum(itemindex_);

            // 장비창에서 장비해제는 즉시 장비해제가 가능한 아이템이기 때문에 타입 체크가 필요없음.
            if (item_.MemBaseItem.MemItemType != CBaseItem.eItemType.ITEM_EQUIP)
            {
                return false;
            }

            // 장비창에서 착용한 아이템이라면 장비고유번호까지 가지고있음.
            // 꼭 필요한 구간은 아님.
            CEquipItem equip_ = item_.MemBaseItem as CEquipItem;
            if (equip_ == null)
            {
                return false;
            }

            if (MemParts.ContainsKey((CBaseItem.eEquipType)TapNumber))
            {
                if (itemindex_ != MemParts[(CBaseItem.eEquipType)TapNumber].MemItemIndex)
                {
                    // 같은 고유번호가 아니라면, 다른 아이템이라면 해당 장비 교체.
                    MemParts[(CBaseItem.eEquipType)TapNumber] = item_;
                    return true;
                }
                else  // 고유번호를 가지고있는 상태로 아이템이 들어온다는것은 장비해제요청 관련임
                {
                    // 장비해제 해주면 됨.
                    MemParts.Remove((CBaseItem.eEquipType)TapNumber);
                    return false;
                }
            }
            else
            {
                // 장비 내에 데이터가 없다면 데이터 추가.
                MemParts.Add((CBaseItem.eEquipType)TapNumber, item_);
                return true;
            }
        }

        /// <summary>
        /// Checks only that ownitem_ is equipment, then clears the TapNumber slot whatever item it
        /// holds.
        /// </summary>
        public bool testInsertUnEquipData(COwnItem ownitem_, int TapNumber)
        {
            if (ownitem_.MemBaseItem.MemItemType != CBaseItem.eItemType.ITEM_EQUIP)
            {
                return false;
            }

            CEquipItem equip_ = ownitem_.MemBaseItem as CEquipItem;
            if (equip_ == null)
            {
                return false;
            }
            MemParts.Remove((CBaseItem.eEquipType)TapNumber);
            return true;
        }

        // 지정한 부위의 장비 데이터 반환
        public COwnItem GetEquipItem(CBaseItem.eEquipType part_)
        {
            if (isEmpty(part_))
            {
                return null;
            }
            return MemParts[part_];
        }

        // 지정한 부위의 장비 데이터 반환
        public COwnItem GetConsumeEquipItem(CBaseItem.eConsumeEquipType part_)
        {
            if (isEmptyConsume(part_))
            {
                return null;
            }
            CInventoryData inven_ = CInventoryManager.GetInstance.MemInven;
            // Looks up the assigned index in the current inventory. Returns null if the item is no
            // longer owned, even though the assignment remains.
            return inven_.FindItemByIndexNum(MemConsumeParts[part_]);
        }

        // 지정한 부위의 장비 데이터 반환
        public uint GetConsumeEquipItem(uint itemindex_)
        {
            // Returns the index itself when it is assigned to any type, otherwise 0. It therefore
            // works only as an assigned-or-not test for nonzero indices.
            foreach (uint MemConsumeItem in MemConsumeParts.Values)
            {
                if (MemConsumeItem == itemindex_)
                {
                    return MemConsumeItem;
                }
            }
            return 0;
        }
    }
}
