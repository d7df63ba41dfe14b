using System;
using System.Collections.Generic;

namespace ObleBex
{
    /// <summary>
    /// 경험치경험치
	/// 경험치 스킬 키 연결\n
	/// 경험치는 경험치를 최대치까지 받은 후 레벨업 하는 구조\n
	/// 캐릭터는 레벨만 존재\n
    /// MemCharacterExp 캐릭터 획득 경험치
    /// MemMercenaryExp 용병 획득 경험치
    /// MemActionKeyMax 액션 키 (전투용)
    /// MemBattleKeyMax 배틀 키 (대전용)
	/// </summary>
    public class CExpData
    {
        #region PROPERTY MEMBER

        /// <summary>
        /// 발동레벨
        /// </summary>
        public int          MemLevel;

        /// <summary>
        /// 캐릭터에서 획득 경험치
        /// </summary>
        public ulong        MemCharacterExp;

        /// <summary>
        /// 용병에서 획득 경험치
        /// </summary>
        public List<ulong>  MemMercenaryRankList;

        /// <summary>
        /// 액션 키
        /// </summary>
        public ushort       MemActionKeyMax;

        /// <summary>
        /// 배틀 키
        /// </summary>
        public ushort       MemBattleKeyMax;

        #endregion

        #region METHOD

        /// <summary>
        /// The rank list starts empty, so every rank yields 0 experience until it is filled.
        /// </summary>
        public CExpData()
        {
            MemLevel = 0;
            MemCharacterExp = 0;
            MemActionKeyMax = 0;
            MemBattleKeyMax = 0;
            MemMercenaryRankList = new List<ulong>();
        }
        
        /// <summary>
        /// 용병에서 획득 경험치 리턴\n
        /// rank_ 용병 등급
        /// </summary>
        public ulong GetMercenaryExp( eMercenartRank rank_ = eMercenartRank.ONE )
        {
            // The rank's numeric value minus 1 indexes MemMercenaryRankList, so a rank with value
            // 1 reads the first entry.
            int iRank = ((int)rank_ - 1);



            // A rank value of 0 or less, or one past the end of the list, returns 0 instead of
            // throwing.
            if( 0 > iRank )
            {
                return 0;
            }
            
            if( MemMercenaryRankList.Count <= iRank )
            {
                return 0;
            }
            
            return MemMercenaryRankList[iRank];
        }

        #endregion
    }
}
