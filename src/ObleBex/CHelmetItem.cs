/*
 * An equipment item whose constructor sets its slot to helmet.
 */
namespace ObleBex
{
    /// <summary>
    /// 투구
    /// </summary>
    public class CHelmetItem : CEquipItem
    {
        public CHelmetItem()
        {
            MemEquipType = eEquipType.HELMET;
        }
    }
}
