using System.Collections.Generic;

namespace ObleBex
{
    /// <summary>
    /// 맵 리스트 한 줄
    /// </summary>
    public class MapListInfo
    {
        public MapListInfo()
        {
            Name = string.Empty;
            ZoneName = string.Empty;
            LinkID = new List<int>();
        }

        public uint ID;

        /// <summary>
        /// 맵 파일 이름
        /// </summary>
        public string Name;

        public int Type;

        /// <summary>
        /// 존 이름 (번역 텍스트)
        /// </summary>
        public string ZoneName;

        /// <summary>
        /// 이어진 맵 ID
        /// </summary>
        public List<int> LinkID;
    }
}
