/*
 * Etc item that marks its etc type as CARDDESIGN when constructed.
 */
namespace ObleBex
{
    /// <summary>
    /// 문양
    /// </summary>
    public class CCardDesignItem : CEtcItem
    {
        public CCardDesignItem()
        {
            MemEtcType = eEtcType.CARDDESIGN;
        }
    }
}
