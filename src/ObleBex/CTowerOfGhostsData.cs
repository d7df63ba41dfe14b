namespace ObleBex
{
    /// <summary>
    /// 유령의 탑 층 정보
    /// </summary>
    public class CTowerOfGhostsData
    {
        public CTowerOfGhostsData()
        {
            MemItemText = string.Empty;
        }

        /// <summary>
        /// 층
        /// </summary>
        public ushort MemNumber;

        /// <summary>
        /// 보상 아이템 이미지 번호
        /// </summary>
        public ushort MemItemImgNumber;

        /// <summary>
        /// 보상 문구 (번역 텍스트)
        /// </summary>
        public string MemItemText;
    }
}
