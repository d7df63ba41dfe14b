namespace ObleBex
{
    /// <summary>
    /// 업적 정보. The table fills the fields up to MemIcon; MemPk and MemStatus hold the
    /// character's own entry as the server sends it.
    /// </summary>
    public class CAchievement
    {
        public CAchievement()
        {
            MemName = string.Empty;
            MemStatus = eACHIEVEMENT_STATUS_TYPE.ACHIEVEMENT_NONE;
        }

        #region PROPERTY MEMBER

        /// <summary>
        /// 이름 (번역 텍스트)
        /// </summary>
        public string MemName;

        /// <summary>
        /// 업적 코드
        /// </summary>
        public uint MemCode;

        /// <summary>
        /// 다음 업적 코드
        /// </summary>
        public uint MemNextCode;

        public eAchievementType MemType;

        /// <summary>
        /// 달성 값
        /// </summary>
        public uint MemSuccessValue;

        /// <summary>
        /// 보상 종류
        /// </summary>
        public eAchievementIndemnificationType MemIndemnificationType;

        /// <summary>
        /// 보상 값
        /// </summary>
        public uint MemIndemnification;

        /// <summary>
        /// 일일 업적 구분
        /// </summary>
        public byte MemDayType;

        public byte MemCreateAdd;

        /// <summary>
        /// 아이콘 번호
        /// </summary>
        public int MemIcon;

        /// <summary>
        /// 서버 고유 번호
        /// </summary>
        public ulong MemPk;

        public eACHIEVEMENT_STATUS_TYPE MemStatus;

        /// <summary>
        /// 현재 값: how far the server counts it toward MemSuccessValue
        /// </summary>
        public uint MemValue;

        #endregion
    }
}
