namespace ObleBex
{
    /// <summary>
    /// 용병 뽑기
    /// </summary>
    public class CGachaCard : CEtcItem
    {
        public CGachaCard()
        {
            MemEtcType = eEtcType.GACHACARD;
        }
    }
}
