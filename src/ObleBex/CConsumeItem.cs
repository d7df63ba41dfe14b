using System.Collections.Generic;

namespace ObleBex
{
    /// <summary>
    /// 소비 아이템
    /// </summary>
    public class CConsumeItem : CBaseItem
    {
        public CConsumeItem()
        {
            MemItemType = eItemType.CONSUME;
            MemUseItemEffect = string.Empty;
            MemUseItemEffectDummy = string.Empty;
            MemBuffSolveIList = new List<int>();
        }

        #region PROPERTY MEMBER

        public eConsumeType MemConsumeType;

        public eConsumeKind MemConsumeKind;

        /// <summary>
        /// 사용 이펙트 이름
        /// </summary>
        public string MemUseItemEffect;

        /// <summary>
        /// 사용 이펙트를 붙일 더미 이름
        /// </summary>
        public string MemUseItemEffectDummy;

        /// <summary>
        /// 사용하면 풀리는 버프 코드
        /// </summary>
        public List<int> MemBuffSolveIList;

        #endregion
    }
}
