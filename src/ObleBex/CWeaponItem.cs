/*
 * An equipment item whose equip type is set to weapon when it is constructed.
 */
namespace ObleBex
{
    /// <summary>
    /// 무기
    /// </summary>
    public class CWeaponItem : CEquipItem
    {
        public CWeaponItem()
        {
            MemEquipType = eEquipType.WEAPON;
        }
    }
}
