using System.Collections.Generic;
using UnityEngine;

namespace ObleBex
{
    /// <summary>
    /// 맵 하나의 미니맵 정보
    /// </summary>
    public class MiniMapInfo
    {
        public MiniMapInfo()
        {
            NextID = new int[0];
            Portal = new List<IMapObject>();
            Monster = new List<IMapObject>();
            Npc = new List<IMapObject>();
            DestPoint = new List<DestWayPointData>();
        }

        public uint ID;
        public Vector2 MapSize;

        /// <summary>
        /// 다음 맵 ID
        /// </summary>
        public int[] NextID;

        /// <summary>
        /// 포만도 소모량
        /// </summary>
        public float Satiety;

        /// <summary>
        /// PortalData, MonsterMapInfoData and NpcInfoData entries.
        /// </summary>
        public List<IMapObject> Portal;
        public List<IMapObject> Monster;
        public List<IMapObject> Npc;

        /// <summary>
        /// 자동 이동 도착 지점
        /// </summary>
        public List<DestWayPointData> DestPoint;
    }
}
