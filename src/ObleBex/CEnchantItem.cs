namespace ObleBex
{
    /// <summary>
    /// 강화 아이템
    /// </summary>
    public class CEnchantItem : CEtcItem
    {
        public CEnchantItem()
        {
            MemEtcType = eEtcType.ENCHANT;
        }
    }
}
