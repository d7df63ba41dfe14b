namespace ObleBex
{
    /// <summary>
    /// 호칭 정보
    /// </summary>
    public class CTitleInfoData
    {
        public CTitleInfoData()
        {
            MemName = string.Empty;
            MemAbilityText = string.Empty;
            MemConditionText = string.Empty;
            MemFame = string.Empty;
        }

        public uint MemCode;

        /// <summary>
        /// 이름, 능력, 조건 (번역 텍스트)
        /// </summary>
        public string MemName;
        public string MemAbilityText;
        public string MemConditionText;

        /// <summary>
        /// 달성 값
        /// </summary>
        public uint MemConditionValue;

        public string MemFame;

        /// <summary>
        /// 장착하면 걸리는 패시브 코드
        /// </summary>
        public uint MemPassiveCode;
    }
}
