namespace ObleBex
{
    /// <summary>
    /// 퀘스트 보상 한 줄
    /// </summary>
    public class QuestRewardData
    {
        /// <summary>
        /// 퀘스트 코드
        /// </summary>
        public int code;

        /// <summary>
        /// 1 gold, 2 diamond, 3 item, others by caller
        /// </summary>
        public int RewardType;

        /// <summary>
        /// Amount for gold and diamond, item or mercenary code otherwise.
        /// </summary>
        public int RewardID;

        /// <summary>
        /// 아이템 개수
        /// </summary>
        public int RewardNunber;
    }
}
