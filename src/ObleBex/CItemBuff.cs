namespace ObleBex
{
    /// <summary>
    /// 던전 입장 아이템 버프
    /// </summary>
    public class CItemBuff
    {
        public enum eItemBuffType
        {
        }

        public CItemBuff()
        {
            MemName = string.Empty;
        }

        public uint MemPk;

        /// <summary>
        /// 버프 코드
        /// </summary>
        public uint MemCode;

        public eItemBuffType MemType;

        /// <summary>
        /// 가격
        /// </summary>
        public uint MemPrice;

        /// <summary>
        /// 이름 (번역 텍스트)
        /// </summary>
        public string MemName;
    }
}
