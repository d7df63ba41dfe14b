/*
 * An equipment item whose constructor sets its slot to hair.
 */
namespace ObleBex
{
    /// <summary>
    /// 머리
    /// </summary>
    public class CHairItem : CEquipItem
    {
        public CHairItem()
        {
            MemEquipType = eEquipType.HAIR;
        }
    }
}
