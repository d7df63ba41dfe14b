namespace ObleBex
{
    /// <summary>
    /// 의뢰 레벨 정보
    /// </summary>
    public class CRequest
    {
        /// <summary>
        /// 의뢰 레벨
        /// </summary>
        public int MemLevel;

        /// <summary>
        /// 레벨업 비용
        /// </summary>
        public int MemLevelUpGold;

        /// <summary>
        /// 우정 보상
        /// </summary>
        public int MemFriendship;

        public int MemActinfPower;

        public int MemFightingPower;

        /// <summary>
        /// 골드 보상
        /// </summary>
        public int MemGold;

        /// <summary>
        /// 소울스톤 보상
        /// </summary>
        public int MemSoulStone;

        /// <summary>
        /// 재료 아이템 코드 / 개수
        /// </summary>
        public int MemMaterialCode;
        public int MemMaterialCount;

        /// <summary>
        /// 동시 의뢰 최대 수
        /// </summary>
        public int MemMultiCount;
    }
}
