/*
 * Holds inventory screen state for owned items and soldiers. For each kind it keeps one
 * last-picked entry, a toggled multi-selection, and cached copies of the list per sort value, each
 * with a flag saying whether that copy has been stored. The Set methods copy a given list into the
 * cache slot chosen by an eInventorySort value and raise that slot's flag. GetSortItem reads the
 * flag and GetSortItemData returns the cached list itself, so a caller can check the flag before
 * reusing the cache. AllClearItem and AllClearSoldier lower all flags of their kind without
 * emptying the lists. Item slots use the Right values of eInventorySort and soldier slots the Left
 * values.
 */
namespace ObleBex
{
    using System.Collections.Generic;
    using UnityEngine;
    //インベントリ抽象
    public class CGUIInventoryData
    {
        /// <summary>
        /// One flag per cached item list; true means the matching list below has been filled by
        /// SetDefaultItem since the last AllClearItem.
        /// </summary>
        private bool MemChangeDefault_Item = false;
        private bool MemChangeFilterAll_Item = false;
        private bool MemChangeFilterWeapon_Item = false;
        private bool MemChangeFilterArmorItem = false;
        private bool MemChangeFilterMaterial_Item = false;

        /// <summary>
        /// Same role as the item flags, one per cached soldier list, raised by SetDefaultSoldier
        /// and lowered by AllClearSoldier.
        /// </summary>
        private bool MemChangeDefault_Soldier = false;
        private bool MemChangeFilterAll_Soldier = false;
        private bool MemChangeOne_Soldier = false;
        private bool MemChangeTwo_Soldier = false;
        private bool MemChangeThree_Soldier = false;
        private bool MemChangeFour_Soldier = false;

        /// <summary>
        /// These start as fresh empty objects, so the getters return null only if a caller has
        /// passed null to a setter.
        /// </summary>
        private COwnItem MemLastPick_Item = new COwnItem();
        private CSoldierDataBase MemLastPick_Soldier = new CSoldierDataBase();
        /// <summary>
        /// Multi-selections kept by AddPick_Items and AddPick_Soldiers, which toggle membership.
        /// </summary>
        private List<COwnItem> MemLastPick_Items = new List<COwnItem>();
        private List<CSoldierDataBase> MemLastPick_Soldiers = new List<CSoldierDataBase>();

        /// <summary>
        /// Cached item lists, one per Right sort value; each keeps its own list object and is
        /// refilled in place.
        /// </summary>
        private List<COwnItem> MemDefaultData_Item = new List<COwnItem>();
        private List<COwnItem> MemFilterAllData_Item = new List<COwnItem>();
        private List<COwnItem> MemFilterWeaponData_Item = new List<COwnItem>();
        private List<COwnItem> MemFilterArmorData_Item = new List<COwnItem>();
        private List<COwnItem> MemFilterMaterialData_Item = new List<COwnItem>();

        private List<CSoldierDataBase> MemDefaultData_Soldier = new List<CSoldierDataBase>();
        private List<CSoldierDataBase> MemFilterAllData_Soldier = new List<CSoldierDataBase>();
        /// <summary>
        /// Soldier caches for LeftFilter_Num0 through LeftFilter_Num3, in that order.
        /// </summary>
        private List<CSoldierDataBase> MemFilterChangeOne_Soldier = new List<CSoldierDataBase>();
        private List<CSoldierDataBase> MemFilterChangeTwo_Soldier = new List<CSoldierDataBase>();
        private List<CSoldierDataBase> MemFilterChangeThree_Soldier = new List<CSoldierDataBase>();
        private List<CSoldierDataBase> MemFilterChangeFour_Soldier = new List<CSoldierDataBase>();
        public CGUIInventoryData()
        {
        }

        public void SetLastPick_Item(COwnItem inputdata_)
        {
            MemLastPick_Item = inputdata_;
        }
        public COwnItem GetLastPick_Item()
        {
            return MemLastPick_Item;
        }

        public void SetLastPick_Soldier(CSoldierDataBase inputdata_)
        {
            MemLastPick_Soldier = inputdata_;
        }
        public CSoldierDataBase GetLastPick_Soldier()
        {
            return MemLastPick_Soldier;
        }

        /// <summary>
        /// Toggles an item in the multi-selection, testing membership by MemItemIndex. Example:
        /// with items of index 3 and 7 picked, passing an item of index 7 takes the removal branch,
        /// while an item of index 5 is appended.
        /// </summary>
        public void AddPick_Items(COwnItem inputdata_)
        {
            var in_ = false;
            foreach (var item in MemLastPick_Items)
            {
                if (item.MemItemIndex == inputdata_.MemItemIndex)
                {
                    in_ = true;
                    break;
                }
            }

            if (in_)
            {
                // List.Remove matches the passed object by the type's equality, not by
                // MemItemIndex, and removes only the first such match.
                MemLastPick_Items.Remove(inputdata_);
            }
            else
            {
                MemLastPick_Items.Add(inputdata_);
            }
        }
        /// <summary>
        /// Returns the live list rather than a copy, so changes made by the caller show up here and
        /// the reverse.
        /// </summary>
        public List<CSoldierDataBase> GetPick_Soldiers()
        {
            return MemLastPick_Soldiers;
        }
        public void ClearPick_Items()
        {
            MemLastPick_Items.Clear();
        }


        /// <summary>
        /// Soldier counterpart of AddPick_Items, testing membership by pk_ instead of an item
        /// index.
        /// </summary>
        public void AddPick_Soldiers(CSoldierDataBase inputdata_)
        {
            var in_ = false;
            foreach (var item in MemLastPick_Soldiers)
            {
                if (item.pk_ == inputdata_.pk_)
                {
                    in_ = true;
                    break;
                }
            }

            if (in_)
            {
                MemLastPick_Soldiers.Remove(inputdata_);
            }
            else
            {
                MemLastPick_Soldiers.Add(inputdata_);
            }
        }
        public List<COwnItem> GetPick_Items()
        {
            return MemLastPick_Items;
        }
        public void ClearPick_Soldiers()
        {
            MemLastPick_Soldiers.Clear();
        }

        //--------------------------------------------

        public void AllClearItem()
        {
            // Only the flags are reset and the cached lists keep their contents, so
            // GetSortItemData still returns the old entries while GetSortItem reports false.
            MemChangeDefault_Item = false;
            MemChangeFilterAll_Item = false;
            MemChangeFilterWeapon_Item = false;
            MemChangeFilterArmorItem = false;
            MemChangeFilterMaterial_Item = false;
        }

        /// <summary>
        /// Copies the elements of data_ into the cache slot picked by type_ and marks that slot as
        /// filled. Because it copies, later changes to data_ itself don't alter the cache, though
        /// the element objects are shared. A null data_ throws when enumerated for a matching
        /// type_, and a type_ that matches none of the five Right values changes nothing.
        /// </summary>
        public void SetDefaultItem(List<COwnItem> data_, eInventorySort type_)
        {
            if (type_ == eInventorySort.RightDefaultAll)
            {
                // Clearing first makes each call replace the slot rather than append, so calling
                // twice with the same list leaves one copy, not duplicates.
                MemDefaultData_Item.Clear();
                foreach (var data in data_)
                {
                    MemDefaultData_Item.Add(data);
                }
                MemChangeDefault_Item = true;
                return;
            }
            if (type_ == eInventorySort.RightFilter_All)
            {
                MemFilterAllData_Item.Clear();
                foreach (var data in data_)
                {
                    MemFilterAllData_Item.Add(data);
                }
                MemChangeFilterAll_Item = true;
                return;
            }
            if (type_ == eInventorySort.RightFilter_Weapon)
            {
                MemFilterWeaponData_Item.Clear();
                foreach (var data in data_)
                {
                    MemFilterWeaponData_Item.Add(data);
                }
                MemChangeFilterWeapon_Item = true;
                return;
            }
            if (type_ == eInventorySort.RightFilter_Armor)
            {
                MemFilterArmorData_Item.Clear();
                foreach (var data in data_)
                {
                    MemFilterArmorData_Item.Add(data);
                }
                MemChangeFilterArmorItem = true;
                return;
            }
            if (type_ == eInventorySort.RightFilter_Material)
            {
                MemFilterMaterialData_Item.Clear();
                foreach (var data in data_)
                {
                    MemFilterMaterialData_Item.Add(data);
                }
                MemChangeFilterMaterial_Item = true;
                return;
            }
        }

        /// <summary>
        /// Reports whether the slot for type_ has been filled since the last AllClearItem; any
        /// value outside the five item sorts yields false.
        /// </summary>
        public bool GetSortItem(eInventorySort type_)
        {
            if (type_ == eInventorySort.RightDefaultAll)
            {
                return MemChangeDefault_Item;
            }
            if (type_ == eInventorySort.RightFilter_All)
            {
                return MemChangeFilterAll_Item;
            }
            if (type_ == eInventorySort.RightFilter_Weapon)
            {
                return MemChangeFilterWeapon_Item;
            }
            if (type_ == eInventorySort.RightFilter_Armor)
            {
                return MemChangeFilterArmorItem;
            }
            if (type_ == eInventorySort.RightFilter_Material)
            {
                return MemChangeFilterMaterial_Item;
            }
            return false;
        }

        /// <summary>
        /// Returns the cached list object itself rather than a copy, so a caller's edits change the
        /// cache. Values outside the five item sorts, such as the Left values, return null, and
        /// callers must handle that.
        /// </summary>
        public List<COwnItem> GetSortItemData(eInventorySort type_)
        {
            if (type_ == eInventorySort.RightDefaultAll)
            {
                return MemDefaultData_Item;
            }
            if (type_ == eInventorySort.RightFilter_All)
            {
                return MemFilterAllData_Item;
            }
            if (type_ == eInventorySort.RightFilter_Weapon)
            {
                return MemFilterWeaponData_Item;
            }
            if (type_ == eInventorySort.RightFilter_Armor)
            {
                return MemFilterArmorData_Item;
            }
            if (type_ == eInventorySort.RightFilter_Material)
            {
                return MemFilterMaterialData_Item;
            }
            return null;
        }

        //--------------------------------------------
        public void AllClearSoldier()
        {
            // As with items, the soldier caches keep their contents; only the readiness flags
            // drop.
            MemChangeDefault_Soldier = false;
            MemChangeFilterAll_Soldier = false;
            MemChangeOne_Soldier = false;
            MemChangeTwo_Soldier = false;
            MemChangeThree_Soldier = false;
            MemChangeFour_Soldier = false;
        }
        /// <summary>
        /// Soldier counterpart of SetDefaultItem for the six Left sort values. LeftFilter_Num0 to
        /// LeftFilter_Num3 fill the One to Four caches, and any other value leaves everything
        /// unchanged.
        /// </summary>
        public void SetDefaultSoldier(List<CSoldierDataBase> data_, eInventorySort type_)
        {
            if (type_ == eInventorySort.LeftDefaultAll)
            {
                MemDefaultData_Soldier.Clear();
                foreach (var data in data_)
                {
                    MemDefaultData_Soldier.Add(data);
                }
                MemChangeDefault_Soldier = true;
                return;
            }
            if (type_ == eInventorySort.LeftFilter_All)
            {
                MemFilterAllData_Soldier.Clear();
                foreach (var data in data_)
                {
                    MemFilterAllData_Soldier.Add(data);
                }
                MemChangeFilterAll_Soldier = true;
                return;
            }
            if (type_ == eInventorySort.LeftFilter_Num0)
            {
                MemFilterChangeOne_Soldier.Clear();
                foreach (var data in data_)
                {
                    MemFilterChangeOne_Soldier.Add(data);
                }
                MemChangeOne_Soldier = true;
                return;
            }
            if (type_ == eInventorySort.LeftFilter_Num1)
            {
                MemFilterChangeTwo_Soldier.Clear();
                foreach (var data in data_)
                {
                    MemFilterChangeTwo_Soldier.Add(data);
                }
                MemChangeTwo_Soldier = true;
                return;
            }
            if (type_ == eInventorySort.LeftFilter_Num2)
            {
                MemFilterChangeThree_Soldier.Clear();
                foreach (var data in data_)
                {
                    MemFilterChangeThree_Soldier.Add(data);
                }
                MemChangeThree_Soldier = true;
                return;
            }
            if (type_ == eInventorySort.LeftFilter_Num3)
            {
                MemFilterChangeFour_Soldier.Clear();
                foreach (var data in data_)
                {
                    MemFilterChangeFour_Soldier.Add(data);
                }
                MemChangeFour_Soldier = true;
                return;
            }
        }
    }
}
