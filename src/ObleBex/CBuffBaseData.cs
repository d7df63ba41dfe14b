namespace ObleBex
{
    /// <summary>
    /// 버프 레벨데이터
    /// </summary>
    public class CBuffBaseLevelData
    {
        #region METHOD

        /// <summary>
        /// All additions start at 0, so an unfilled level entry adds nothing to the buff's base
        /// values.
        /// </summary>
        public CBuffBaseLevelData()
        {
            // CBuffData's getters add this value directly to their base value, for example 10 + 5
            // = 15.
            MemProbability = 0.0f;
            MemValue = 0.0f;
            MemKeepTime = 0.0f;
            MemRegularTime = 0.0f;
        }

        #endregion
        #region PROPERTY MEMBER
        
        /// <summary>
        /// 적용확률의 추가비율 ( 계산 = DATA.PROBABILITY + (DATA.PROBABILITY * LEVELPROBABILITY + LEVELPROBABILITY) * 0.01f )
        /// </summary>
        public float MemProbability;

        /// <summary>
        /// 최대 효과치의 추가비율 ( 계산 = DATA.VALUE + (DATA.VALUE * LEVELVALUE + LEVELVALUE) * 0.01f )
        /// </summary>
        public float MemValue;

        /// <summary>
        /// 지속시간의 추가비율 ( 계산 = DATA.KEEPTIME + (DATA.KEEPTIME * LEVELKEEPTIME + LEVELKEEPTIME) * 0.01f )
        /// </summary>
        public float MemKeepTime;

        /// <summary>
        /// 주기시간의 추가비율 ( 계산 = DATA.VALUE + (DATA.VALUE * LEVELREGULARTIME + LEVELREGULARTIME) * 0.01f )
        /// </summary>
        public float MemRegularTime;
        #endregion
    }

    /// <summary>
    /// 버프 기본정보\n
    /// 버프 기본정보는 버프하나의 정보를 종합한 정보로\n
    /// 버프정의 에서 참조됨\n
    /// </summary>
    public class CBuffBaseData
    {
        public enum eBUFFTYPE : int
        {
            /// <summary>
            /// CBuffData.GetBuffType returns NONE when no base record exists for its base code.
            /// </summary>
            NONE,
            BUFF,
            DEBUFF
        }

        #region METHOD

        public CBuffBaseData()
        {
            MemBuffBaseCode = 0;
            MemBuffBaseName = string.Empty;
            MemBuffBaseType = eBUFFTYPE.BUFF;
            // Stays null until filled. While it is null, every CBuffData level getter falls back
            // to its unscaled value.
            MemBuffLevelDataList = null;
            // Also set by the field initializer; both give 50.
            MemLevelDataSize = 50;
            MemBuffBasePriority = 0;
            MemBuffEffect = string.Empty;
        }

        #endregion

        #region PROPERTY MEMBER

        /// <summary>
        /// 버프기본 코드\n
        /// buff_data.csv의 BaseCode 참조
        /// </summary>
        public int MemBuffBaseCode;

        /// <summary>
        /// 버프기본 이름\n
        /// buff_data.csv의 BaseName 참조
        /// </summary>
        public string MemBuffBaseName;

        /// <summary>
        /// 버프 타입\n
        /// </summary>
        public eBUFFTYPE MemBuffBaseType;

        /// <summary>
        /// 버프 레벨용 데이터 ( 5 ~ 99 가능 )
        /// </summary>
        public CBuffBaseLevelData[] MemBuffLevelDataList;

        /// <summary>
        /// 버프 레벨용 데이터 개수
        /// </summary>
        public int MemLevelDataSize = 50;

        /// <summary>
        /// 버프 우선도
        /// </summary>
        public int MemBuffBasePriority;

        /// <summary>
        /// 버프 이펙트 텍스트
        /// </summary>
        public string MemBuffEffect;

        #endregion
    }
}
