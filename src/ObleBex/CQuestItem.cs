namespace ObleBex
{
    /// <summary>
    /// 퀘스트 아이템
    /// </summary>
    public class CQuestItem : CEtcItem
    {
        public CQuestItem()
        {
            MemEtcType = eEtcType.QUEST;
        }
    }
}
