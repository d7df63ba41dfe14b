namespace ObleBex
{
    /// <summary>
    /// 장비 아이템
    /// </summary>
    public class CEquipItem : CBaseItem
    {
        /// <summary>
        /// 장비 능력치
        /// </summary>
        public class CEquipStats
        {
            public int MemGrade;
            public int MemAttack;
            public float MemDefence;
            public int MemPlusAttack;
            public float MemPlusDefence;
            public int MemHp;
            public int MemHit;
            public int MemEva;
            public int MemMov;
            public int MemCritical;
            public int MemCriticalMultiple;
            /// <summary>
            /// 강화 1단계당 공격력
            /// </summary>
            public int MemEnchantAttack;
            /// <summary>
            /// 강화 1단계당 방어력
            /// </summary>
            public int MemEnchanDefence;
            public int MemOption1;
            public int MemOption2;
            public int MemOption3;
        }

        public CEquipItem()
        {
            MemItemType = eItemType.EQUIP;
            MemEquipStats = new CEquipStats();
        }

        #region PROPERTY MEMBER

        /// <summary>
        /// 장비 종류
        /// </summary>
        public eEquipType MemEquipType;

        /// <summary>
        /// The part an equip item fills is its equip type.
        /// </summary>
        public eEquipType MemEquipPart
        {
            get { return MemEquipType; }
        }

        public CEquipStats MemEquipStats;

        #endregion
    }
}
