namespace ObleBex
{
    /// <summary>
    /// 던전 소탕 정보
    /// </summary>
    public class BattleMapInfoData
    {
        /// <summary>
        /// 던전 ID
        /// </summary>
        public uint MemZoneCode;

        /// <summary>
        /// 하루 소탕 횟수, 100 and above is unlimited
        /// </summary>
        public byte MemMaxSweep;

        /// <summary>
        /// 던전 권장 전투력
        /// </summary>
        public uint MemTotalBattlePower;
    }
}
