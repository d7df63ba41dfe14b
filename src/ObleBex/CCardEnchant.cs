namespace ObleBex
{
    /// <summary>
    /// 카드 인챈트 관련 정보
    /// </summary>
    public class CCardEnchant
    {
        /// <summary>
        /// MemPercent and MemPoint are not set here and keep their default of 0.
        /// </summary>
        public CCardEnchant()
        {
            MemCardRank = 0;
            MemCardEnchant = 0;
            MemExpense = 0;
        }
        #region PROPERY MEMBER

        /// <summary>
        /// 카드 등급
        /// </summary>
        public int MemCardRank;

        /// <summary>
        /// 카드 인챈트 단계
        /// </summary>
        public int MemCardEnchant;

        /// <summary>
        /// 인챈트시 소모되는 코인
        /// </summary>
        public int MemExpense;

        /// <summary>
        /// 인챈트시 소모되는 코인 비율
        /// MemExpense = ( MemPercent * Card.CHARACTERBASE.MemSaleProceeds ) / 100;
        /// </summary>
        public int MemPercent;

        /// <summary>
        /// 인챈트시 소모되는 카드강화포인트 개수
        /// 카드강화포인트개수
        /// </summary>
        public int MemPoint;

        #endregion
    }
}
