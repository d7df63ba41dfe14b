namespace ObleBex
{
    /// <summary>
    /// 용병 도감 한 칸. A header carries only TitleName and TitleCount.
    /// </summary>
    public class MercenaryCollectionData
    {
        public MercenaryCollectionData()
        {
            TitleName = string.Empty;
            TitleCount = string.Empty;
            Insert = '0';
            NewInsert = '0';
            Level30 = '0';
        }

        /// <summary>
        /// 용병 코드
        /// </summary>
        public int Code;

        public eCharAttribute Group;

        /// <summary>
        /// '1' collected, '0' not
        /// </summary>
        public char Insert;

        /// <summary>
        /// '1' newly collected
        /// </summary>
        public char NewInsert;

        /// <summary>
        /// '1' reached level 30
        /// </summary>
        public char Level30;

        public string TitleName;
        public string TitleCount;
    }
}
