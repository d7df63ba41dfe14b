/*
 * Miscellaneous item base: item type ETC, with an etc kind of NONE until a subclass sets it.
 */
namespace ObleBex
{
    /// <summary>
    /// 기타 아이템
    /// </summary>
    public class CEtcItem : CBaseItem
    {
        public CEtcItem()
        {
            MemItemType = eItemType.ETC;
            MemEtcType = eEtcType.NONE;
        }

        public eEtcType MemEtcType;
    }
}
