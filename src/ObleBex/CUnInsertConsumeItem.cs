namespace ObleBex
{
    /// <summary>
    /// 장착하지 않는 소비 아이템
    /// </summary>
    public class CUnInsertConsumeItem : CConsumeItem
    {
        public CUnInsertConsumeItem()
        {
            MemConsumeType = eConsumeType.UNINSERT_CONSUME;
        }
    }
}
