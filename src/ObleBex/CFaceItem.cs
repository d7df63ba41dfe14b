/*
 * Equipment item for the face part, with its equip type set to FACE.
 */
namespace ObleBex
{
    /// <summary>
    /// 얼굴
    /// </summary>
    public class CFaceItem : CEquipItem
    {
        public CFaceItem()
        {
            MemEquipType = eEquipType.FACE;
        }
    }
}
