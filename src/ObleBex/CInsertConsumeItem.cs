namespace ObleBex
{
    /// <summary>
    /// 장착하는 소비 아이템
    /// </summary>
    public class CInsertConsumeItem : CConsumeItem
    {
        public CInsertConsumeItem()
        {
            MemConsumeType = eConsumeType.INSERT_CONSUME;
        }
    }
}
