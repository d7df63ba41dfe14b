using System.Collections.Generic;

namespace ObleBex
{
    /// <summary>
    /// 비표(팀 버프) 정보
    /// </summary>
    public class CTeamBuff
    {
        public enum eTeamBuffType
        {
            NONE,
            JOB,
            ATTRIBUTE,
            MERCENARY,
        }

        public CTeamBuff()
        {
            MemTitle = string.Empty;
            MemType = eTeamBuffType.NONE;
            MemValueList = new List<uint>();
        }

        #region PROPERTY MEMBER

        public uint MemPK;

        /// <summary>
        /// 이름 (번역 텍스트)
        /// </summary>
        public string MemTitle;

        public eTeamBuffType MemType;

        /// <summary>
        /// 조건 값 (직업, 속성 또는 용병 코드)
        /// </summary>
        public List<uint> MemValueList;

        /// <summary>
        /// 조건을 채우면 걸리는 패시브 코드
        /// </summary>
        public uint MemPassiveCode;

        #endregion
    }
}
