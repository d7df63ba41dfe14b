namespace ObleBex
{
    /// <summary>
    /// 가상 친구 용병 정보
    /// </summary>
    public class CVirtualFriendData
    {
        /// <summary>
        /// 빌려주는 날
        /// </summary>
        public int MemSoldierDay;

        /// <summary>
        /// 용병 코드
        /// </summary>
        public int MemSoldierCode;

        public byte MemLevel;
        public int MemEnchant;
        public int MemSlot;
    }
}
