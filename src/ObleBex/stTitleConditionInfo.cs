namespace ObleBex
{
    /// <summary>
    /// 캐릭터의 호칭 진행 정보, made from the server's title condition and the title table.
    /// </summary>
    public struct stTitleConditionInfo
    {
        /// <summary>
        /// Server state: 0 in progress, 1 achieved and not yet rewarded, 2 rewarded, 3 equipped.
        /// </summary>
        public enum eSTATE
        {
            NORMAL = 1,
            COMPLETE,
            EQUIP,
        }

        public stTitleConditionInfo(_stCharTitleCondition condition_)
        {
            MemPk = condition_.pk;
            MemCode = condition_.code;
            MemValue = condition_.value;
            MemState = (eSTATE)condition_.state;
            DataInfo = COtherXMLParser.GetInstance.GetTitleInfoData(condition_.code);
        }

        public ulong MemPk;

        /// <summary>
        /// 호칭 코드
        /// </summary>
        public uint MemCode;

        /// <summary>
        /// 진행 값
        /// </summary>
        public uint MemValue;

        public eSTATE MemState;

        /// <summary>
        /// 호칭 테이블 정보, null when the table has no such code
        /// </summary>
        public CTitleInfoData DataInfo;
    }
}
