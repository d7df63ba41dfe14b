using UnityEngine;

namespace ObleBex
{
    /// <summary>
    /// 미니맵의 포탈 정보
    /// </summary>
    public class PortalData : IMapObject
    {
        public int ID;
        public uint ZoneID;

        /// <summary>
        /// 이동할 존
        /// </summary>
        public uint NextZone;

        public int Range;
        public Vector3 Position;
        public Quaternion Rotate;
        public Vector3 Scale;

        /// <summary>
        /// 필요 레벨
        /// </summary>
        public int Lv;
    }
}
