namespace ObleBex
{
    /// <summary>
    /// 아이템 공용 값
    /// </summary>
    public class CItemData
    {
        /// <summary>
        /// 골드 아이콘 텍스쳐 번호
        /// </summary>
        public const int ITEM_TEXTURE_GOLD = 310;

        /// <summary>
        /// 루비(캐쉬) 아이콘 텍스쳐 번호
        /// </summary>
        public const int ITEM_TEXTURE_RUBY = 308;
    }
}
