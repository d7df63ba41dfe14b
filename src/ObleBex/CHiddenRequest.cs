namespace ObleBex
{
    /// <summary>
    /// 비밀 의뢰 정보, keyed by the item that starts it.
    /// </summary>
    public class CHiddenRequest
    {
        public CHiddenRequest()
        {
            MemReward = string.Empty;
        }

        public int MemItemCode;

        /// <summary>
        /// 필요 의뢰 레벨
        /// </summary>
        public int MemTerms;

        /// <summary>
        /// 보상 문구 (번역 텍스트)
        /// </summary>
        public string MemReward;
    }
}
