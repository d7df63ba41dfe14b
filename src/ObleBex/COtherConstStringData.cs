namespace ObleBex
{
    /// <summary>
    /// 고정 문자열
    /// </summary>
    public static class COtherConstStringData
    {
        /// <summary>
        /// 소탕 보상 아이템이 나올 때 소리
        /// </summary>
        public const string SavageStageReward_ItemCoinSound = "ETC_0017";
    }
}
