namespace ObleBex
{
    /// <summary>
    /// 장비 도감 한 칸. A group header carries the title and reward fields; its members carry
    /// MemItemData and the collected flags.
    /// </summary>
    public class EquipCollectionData
    {
        public EquipCollectionData()
        {
            MemTitleName = string.Empty;
            MemInsert = '0';
            MemNewInsert = '0';
        }

        /// <summary>
        /// 보상 서버 고유 번호
        /// </summary>
        public ulong MemPK;

        /// <summary>
        /// 보상 상태: 0 not reached, 1 claimable, 2 claimed
        /// </summary>
        public byte MemState;

        /// <summary>
        /// 특별 보상 코드
        /// </summary>
        public uint MemEventCode;

        public string MemTitleName;

        /// <summary>
        /// 모은 수 / 전체 수
        /// </summary>
        public int MemTitleCount;
        public int MemTitleCountMax;

        public uint MemRewardCount;
        public int MemRewardIconNum;

        /// <summary>
        /// '1' collected, '0' not
        /// </summary>
        public char MemInsert;

        /// <summary>
        /// '1' newly collected
        /// </summary>
        public char MemNewInsert;

        public CEquipItem MemItemData;
    }
}
