using ObleBex;

namespace ObleBex
{
    /// <summary>
    /// 상점 데이터
    /// </summary>
    public class CShopData
    {
        /// <summary>
        /// Values come from position, SHOP_ITEM 0 to SOUL_SHOP_ITEM 4. This enum is separate from
        /// CCashShopData.eShopItemKind despite the shared name.
        /// </summary>
        public enum eShopItemKind : int
        {
            SHOP_ITEM,                       //아이템 구매
            SHOP_CARD,                       //카드 구매
            SOUL_SHOP_GACHACARD,             //소울샵 가챠샵 구매(카드)
            SOUL_SHOP_GACHAITEM,             //소울샵 가챠샵 구매(아이템)
            SOUL_SHOP_ITEM                   //소울샵 아이템
        }

        /// <summary>
        /// MemExplain is not set here and stays null.
        /// </summary>
        public CShopData()
        {
            MemShopCode = 0;
            MemItemCode = 0;
            MemNpcCode = 0;
            MemShopKind = eShopItemKind.SHOP_ITEM;
        }
        #region PROPERTY MEMBER
        public ushort MemShopCode;

        public int    MemItemCode;
        public uint   MemNpcCode;

        public eShopItemKind MemShopKind;

        /// <summary>
        /// 설명문구
        /// </summary>
        public string MemExplain;
        #endregion
    }
}
