/*
 * Holds one float battle stat split into base, item and bonus parts and combines them on read.
 * TotalBase adds base, item base and item flat bonus, then applies ItemPercent as a plain
 * multiplier. TotalDate adds Plus scaled by 0.01 and Percent in hundredths of a percent, adds
 * Accrue, and never returns less than 1.0.
 */
using UnityEngine;

namespace ObleBex {
    public struct CZoneBattleAbilityAction {
        private CZoneBattleAbilityData<float> MemData;
        #region - properties -
        /// <summary>
        /// Example: Base 10, Percent 500, all else 0 gives TotalBase 10 and 10 + 10 * 500 * 0.0001
        /// = 10.5; with everything 0 the clamp still returns 1.0.
        /// </summary>
        public float TotalDate
        { get { return Mathf.Max(1.0f, TotalBase + (MemData.Plus * 0.01f) +
                    (TotalBase * MemData.Percent * 0.0001f) + MemData.Accrue); } }

        public float TotalBase
        { get { return MemData.Base + MemData.ItemBase + MemData.ItemPlus +
                    ((MemData.Base + MemData.ItemBase) * MemData.ItemPercent); } }

        public float Base { get { return MemData.Base; } set { MemData.Base = value; } }
        public float PlusData { get { return MemData.Plus; } set { MemData.Plus = value; } }
        public float PercentData { get { return MemData.Percent; } set { MemData.Percent = value; } }
        public float ItemBase { get { return MemData.ItemBase; } set { MemData.ItemBase = value; } }
        public float ItemPlusData { get { return MemData.ItemPlus; } set { MemData.ItemPlus = value; } }
        public float ItemPercentData { get { return MemData.ItemPercent; } set { MemData.ItemPercent = value; } }
        public float AccrueData { get { return MemData.Accrue; } set { MemData.Accrue = value; } }
        #endregion
    }
}
