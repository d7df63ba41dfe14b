namespace ObleBex
{
    /// <summary>
    /// 아이템 뽑기
    /// </summary>
    public class CGachaItem : CEtcItem
    {
        public CGachaItem()
        {
            MemEtcType = eEtcType.GACHAITEM;
        }
    }
}
