namespace ObleBex
{
    /// <summary>
    /// 겹쳐 입는 옷
    /// </summary>
    public class CLayeredItem : CEquipItem
    {
        public CLayeredItem()
        {
            MemEquipType = eEquipType.LAYERED;
        }
    }
}
