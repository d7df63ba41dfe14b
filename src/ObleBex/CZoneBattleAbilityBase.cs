/*
 * Integer form of a battle stat, kept as base, item and bonus parts. TotalBase sums base, item
 * base and item flat bonus, then adds (Base + ItemBase) times ItemPercent, so an ItemPercent of 1
 * doubles that pair. TotalDate adds Plus, a percent bonus in hundredths of a percent rounded down,
 * and Accrue, with no lower clamp.
 */
using UnityEngine;

namespace ObleBex {
    public struct CZoneBattleAbilityBase {
        private CZoneBattleAbilityData<int> MemData;
        #region - properties -
        /// <summary>
        /// Example: TotalBase 100, Percent 2550 gives floor(25.5) = 25, so 125 plus Plus and
        /// Accrue.
        /// </summary>
        public int TotalDate
        { get { return TotalBase + MemData.Plus +
                    Mathf.FloorToInt(TotalBase * MemData.Percent * 0.0001f) + MemData.Accrue; } }

        public int TotalBase
        { get { return MemData.Base + MemData.ItemBase + MemData.ItemPlus +
                    ((MemData.Base + MemData.ItemBase) * MemData.ItemPercent); } }

        public int Base { get { return MemData.Base; } set { MemData.Base = value; } }
        public int PlusData { get { return MemData.Plus; } set { MemData.Plus = value; } }
        public int PercentData { get { return MemData.Percent; } set { MemData.Percent = value; } }
        public int ItemBase { get { return MemData.ItemBase; } set { MemData.ItemBase = value; } }
        public int ItemPlusData { get { return MemData.ItemPlus; } set { MemData.ItemPlus = value; } }
        public int ItemPercentData { get { return MemData.ItemPercent; } set { MemData.ItemPercent = value; } }
        public int AccrueData { get { return MemData.Accrue; } set { MemData.Accrue = value; } }
        #endregion
        /// <summary>
        /// Adds the caller's value to Base and ItemBase but leaves out ItemPlus and ItemPercent.
        /// Example: basevalue 50, Base 100, ItemBase 0, Percent 1000 gives temp 150, bonus
        /// floor(15) = 15, result 165 + Plus + Accrue.
        /// </summary>
        public int TotalDateOnValue(uint basevalue_)
        {
            int temp_ = (int)basevalue_ + (int)MemData.Base + ItemBase;
            return temp_ + MemData.Plus + Mathf.FloorToInt(
                temp_ * MemData.Percent * 0.0001f) + MemData.Accrue;
        }
    }
}
