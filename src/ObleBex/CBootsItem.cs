/*
 * Boots equipment: an equip item whose constructor sets its equip type to BOOTS.
 */
namespace ObleBex
{
    /// <summary>
    /// 신발
    /// </summary>
    public class CBootsItem : CEquipItem
    {
        public CBootsItem()
        {
            MemEquipType = eEquipType.BOOTS;
        }
    }
}
