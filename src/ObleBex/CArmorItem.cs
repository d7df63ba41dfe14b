/*
 * Armor equipment: an equip item whose constructor sets its equip type to ARMOR.
 */
namespace ObleBex
{
    /// <summary>
    /// 갑옷
    /// </summary>
    public class CArmorItem : CEquipItem
    {
        public CArmorItem()
        {
            MemEquipType = eEquipType.ARMOR;
        }
    }
}
