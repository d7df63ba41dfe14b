namespace ObleBex
{
    /// <summary>
    /// 패시브 스킬 정보
    /// </summary>
    public class CPassiveSkill
    {
        /// <summary>
        /// NORMAL adds the value, DMG_PERCENT adds a ratio.
        /// </summary>
        public enum eSkillCompare
        {
            NORMAL,
            DMG_PERCENT,
        }

        /// <summary>
        /// ALL is every member; SLOT_01..03 match MemBattleOrder 1..3.
        /// </summary>
        public enum eTargetScope
        {
            ALL,
            SLOT_00,
            SLOT_01,
            SLOT_02,
            SLOT_03,
        }

        public enum eTargetTeam
        {
            MYTEAM,
            ENEMY,
            PLAYER,
        }

        public CPassiveSkill()
        {
            MemName = string.Empty;
            MemPassiveText = string.Empty;
            MemBuffText = string.Empty;
        }

        #region PROPERTY MEMBER

        /// <summary>
        /// 패시브 코드
        /// </summary>
        public uint MemCode;

        /// <summary>
        /// 이름 (번역 텍스트)
        /// </summary>
        public string MemName;

        /// <summary>
        /// ePASSIVE_TYPE 값
        /// </summary>
        public byte MemPassiveType;

        public eTargetTeam MemTargetTeam;
        public eTargetScope MemTargetScope;
        public eSkillCompare MemCompare;

        /// <summary>
        /// 효과 값
        /// </summary>
        public int MemValue;

        /// <summary>
        /// 레벨당 증가 값
        /// </summary>
        public int MemLevelMultiple;

        /// <summary>
        /// 아이콘 번호
        /// </summary>
        public int MemImageNum;

        /// <summary>
        /// 설명 (번역 텍스트)
        /// </summary>
        public string MemPassiveText;

        public byte MemBuffCode;

        /// <summary>
        /// 버프 설명 (번역 텍스트)
        /// </summary>
        public string MemBuffText;

        #endregion
    }
}
