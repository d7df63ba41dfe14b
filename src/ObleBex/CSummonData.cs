namespace ObleBex
{
    /// <summary>
    /// 소환수 정보
    /// </summary>
    public class CSummonData
    {
        /// <summary>
        /// 소환수 코드
        /// </summary>
        public int MemSummonCode;
    }
}
