namespace ObleBex
{
    /// <summary>
    /// 부활 아이템
    /// </summary>
    public class RevivalItem : CEtcItem
    {
        public RevivalItem()
        {
            MemEtcType = eEtcType.REVIVAL;
        }
    }
}
