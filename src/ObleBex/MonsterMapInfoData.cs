using UnityEngine;

namespace ObleBex
{
    /// <summary>
    /// 미니맵의 몬스터 정보
    /// </summary>
    public class MonsterMapInfoData : IMapObject
    {
        public int MonsterID;
        public uint UniqueID;

        /// <summary>
        /// 들어가는 전투맵
        /// </summary>
        public int BattleMapID;

        /// <summary>
        /// 20000 and above is a boss.
        /// </summary>
        public int Type;

        public Vector3 Position;
    }
}
