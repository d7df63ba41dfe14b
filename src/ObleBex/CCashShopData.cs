using ObleBex;

namespace ObleBex
{
    /// <summary>
    /// 캐시샵 상품 정보
    /// </summary>
    public class CCashShopData
    {
        /// <summary>
        /// 상품이 아이템인지 금액 지불로 게임재화 획득할것인지
        /// </summary>
        public enum eShopItemKind : int
        {
            /// <summary>
            /// Values come from position, CASHSHOP_ITEM 0 up to CASHSHOP_CASHEVENTTWO 8. Reordering
            /// the members changes stored kinds.
            /// </summary>
            CASHSHOP_ITEM,                                  // 아이템 구매
            CASHSHOP_RECHARGE_GOLD,                         // 골드 직접구매
            CASHSHOP_RECHARGE_CASH,                         // 백금 직접구매
            CASHSHOP_GACHAITEM,                             // 캐쉬샵 가챠템 구매   행운 아이템
            CASHSHOP_GACHACARD,                             // 캐쉬샵 가챠카드 구매 행운 카드
            CASHSHOP_FOOD,                                  // 캐쉬샵 재료
            CASHSHOP_DUNGEONKEY,                            // 캐쉬샵 던전키
            CASHSHOP_CASHEVENT,                             // 캐쉬샵 캐쉬이벤트 상점
            CASHSHOP_CASHEVENTTWO,                          // 캐쉬샵 캐쉬이벤트2 상점
            CASHSHOP_NORMAL = CASHSHOP_ITEM                 // 일반 상점 아이템 구매
        }

        /// <summary>
        /// MemExplain is not set here and stays null. MemEventType defaults to 1, the first listed
        /// sale type.
        /// </summary>
        public CCashShopData()
        {
            MemShopCode = 0;
            MemItemCode = 0;
            MemNpcCode = 0;
            MemShopKind = eShopItemKind.CASHSHOP_ITEM;
            MemIndex = 0;
            MemCount = 0;
            MemBonusCount = string.Empty;
            // The default 0 is neither of the option values 1 or 2 described below.
            MemOption = 0;
            MemEventType = 1;
            MemEventText = string.Empty;
        }

        #region PROPERTY MEMBER
        /// <summary>
        /// ushort limits shop codes to 0 through 65535.
        /// </summary>
        public ushort MemShopCode;              // 상품 코드

        public int    MemItemCode;              // 아이템 코드
        public uint   MemNpcCode;               // NPC 상인코드

        public eShopItemKind MemShopKind;       // 구매유형

        /// <summary>
        /// 아이템 구매의 경우 표시할 문구
        /// </summary>
        public string MemExplain;

        /// <summary>
        /// 골드/ 백금 구매의 경우 표시할 순서
        /// </summary>
        public int    MemIndex;

        /// <summary>
        /// 골드/ 백금 구매의 경우 획득할 골드/백금 수치
        /// </summary>
        public int    MemCount;

        /// <summary>
        /// 골드/ 백금 구매의 경우 보너스 정보
        /// </summary>
        public string MemBonusCount;
        
        /// <summary>
        /// 상품 옵션
        /// 상품 옵션은 1이 곱해서 획득\n 
        /// 2가 나눠서 획득\n 
        /// 골드/보석 상품 보너스 표시
        /// </summary>
        public uint   MemOption;

        /// <summary>
        /// 이벤트상품판매유형
        /// 이벤트 상품 판매시 이벤트 명이 바껴야된다.
        /// 1번 게임서버 글로벌 웹서버
        /// 2번 게임서버 월드 웹서버
        /// 3번 웹서버 웹서버
        /// 4번 글로벌서버 글로벌 웹서버
        /// 5번 월드 월드 웹서버
        /// </summary>
        public uint   MemEventType;

        /// <summary>
        /// 이벤트 상품판매유형 텍스트
        /// </summary>
        public string MemEventText;
        #endregion
    }
}
