using System;

namespace ObleBex
{
    /// <summary>
    /// 버프 데이터\n
    /// 버프데이터는 버프테이블의 데이터와 버프 포인터 데이터 포함\n
    /// 게임에서 사용하는 버프 포인터 데이버는 버프 테이블로부터 참조됨\n
    /// 버프 아이템의 경우 버프 기본정보로부터 참고 함\n
    /// </summary>
    public class CBuffData
    {
        /// <summary>
        /// 버프 스킬타입\n
        /// 0 DMG_PLUS 데미지 + 표기\n
        /// 1 DMG_PERCENT 데미지 %
        /// </summary>
        public enum eSkillCompare : int
        {
            /// <summary>
            /// DMG_PLUS is 0 and DMG_PERCENT is 1, the numbers given in the summary above.
            /// </summary>
            DMG_PLUS, 
            DMG_PERCENT
        }

        #region METHOD

        /// <summary>
        /// MemTempBuffLevel is set by neither constructor and stays 0.
        /// </summary>
        public CBuffData()
        {
            MemBuffCode = 0;
            MemBuffUInumber = 0;
            MemBuffName = string.Empty;
            MemBuffExplan = string.Empty;
            MemProbability = 0.0f;
            MemValue = 0.0f;
            MemKeepTime = 0.0f;
            MemRegularTime = 0.0f;
            MemBaseBuffCode = 0;
            MemIsBuffBasd = false;
            MemCompare = eSkillCompare.DMG_PLUS;
        }

        /// <summary>
        /// Probability, value, keep time and regular time are four adjacent floats, so swapped
        /// arguments still compile.
        /// </summary>
        public CBuffData( int buffcode_, int buffUINumber_, string buffName_, string buffExplan_, float probability_, float value_, float keeptime_, float reaulartime_, int basebuffcode_, bool isbuffbasd_, eSkillCompare compare_ )
        {
            MemBuffCode = buffcode_;
            MemBuffUInumber = buffUINumber_;
            MemBuffName = buffName_;
            MemBuffExplan = buffExplan_;
            MemProbability = probability_;
            MemValue = value_;
            MemKeepTime = keeptime_;
            MemRegularTime = reaulartime_;
            MemBaseBuffCode = basebuffcode_;
            MemIsBuffBasd = isbuffbasd_;
            MemCompare = compare_;
        }
        #endregion

        #region PROPERTY MEMBER

        /// <summary>
        /// 버프 코드
        /// </summary>
        private int MemBuffCode;
        public int BUFFCODE { get { return MemBuffCode; } }

        /// <summary>
        /// 버프 표시용 UI번호
        /// </summary>
        private int MemBuffUInumber;
        public int BUFFUINUMBE { get { return MemBuffUInumber; } }

        /// <summary>
        /// 버프 이름
        /// </summary>
        private string MemBuffName;
        /// <summary>
        /// The only member here that can be set after construction; the other values are fixed by
        /// the constructor.
        /// </summary>
        public string BUFFNAME { get { return MemBuffName; } set { MemBuffName = value; } }

        /// <summary>
        /// 버프 기본정보 사용유무
        /// 기본정보 사용유무 거짓인경우 스킬 데이터 사용\n
        /// 기본정보 사용유무 참인경우 버프 기본정보 사용\n
        /// </summary>
        public bool MemIsBuffBasd;
        /// <summary>
        /// Returns the base-info flag MemIsBuffBasd under this name.
        /// </summary>
        public bool BUFFEFFECT { get { return MemIsBuffBasd; } }

        /// <summary>
        /// 버프 스킬타입\n
        /// 0 DMG_PLUS 데미지 + 표기\n
        /// 1 DMG_PERCENT 데미지 %
        /// </summary>
        public eSkillCompare MemCompare;
        public eSkillCompare COMPARE { get { return MemCompare; } }

        /// <summary>
        /// 버프 설명
        /// </summary>
        private string MemBuffExplan;
        public string BUFFEXPLAN { get { return MemBuffExplan; } }

        /// <summary>
        /// 버프발생 확률 ( 설명 =  ( MemProbability * LEVELDATA.PROBABILITY ) + 현재 레벨의 추가확률 )
        /// </summary>
        private float MemProbability;
        public float PROBABILITY { get { return MemProbability; } }

        /// <summary>
        /// 기초 버프 설명치 ( 설명 = MemValue * LEVELDATA.VALUE  + 현재 레벨의 추가설명치 )
        /// </summary>
        private float MemValue;
        public float VALUE { get { return MemValue; } }


        /// <summary>
        /// 버프 유지시간 ( 설명 = MemKeepTime * LEVELDATA.KEEPTIME  + 현재 레벨의 추가시간 )
        /// </summary>
        private float MemKeepTime;
        public float KEEPTIME { get { return MemKeepTime; } }

        /// <summary>
        /// 버프 주기 ( 설명 = MemRegularTime * LEVELDATA.REGULARTIME  + 현재 레벨의 추가시간 )
        /// </summary>
        private float MemRegularTime;
        public float REGULARTIME { get { return MemRegularTime; } }

        /// <summary>
        /// 기준 버프 코드\n
        /// MemIsBuffBasd 참인경우 버프 기본정보 사용\n
        /// 버프 기본 정보는 buff_data.csv 테이블을 참조됨\n
        /// </summary>
        private int MemBaseBuffCode;
        public int BASEBUFFCODE { get { return MemBaseBuffCode; } }

        /// <summary>
        /// 버프 레벨 ( 얘는 temp,,,, )
        /// </summary>
        public int MemTempBuffLevel;

        #endregion

        #region PUBLIC MEMBER

        /// <summary>
        /// 버프창 나타내는것 유무 체크
        /// 지속시간이 0초 새로 되는 버프 유무체크  라고 예상됫습니다.
        /// </summary>
        public bool IsNow(/* 보스 버프의 경우 버프 레벨 */ int level_)
        {
            // True only when the level-adjusted keep time is exactly 0.0f. A base time plus a
            // level addition must sum to exactly zero.
            return (GetKeepTime(level_) == 0.0f);
        }

        /// <summary>
        /// 버프 타입
        /// </summary>
        public CBuffBaseData.eBUFFTYPE GetBuffType()
        {
            // Looks up the base record on every call, whatever MemIsBuffBasd says, and returns
            // NONE when none is found.
            CBuffBaseData data = COtherXMLParser.GetInstance.GetBuffBaseData(MemBaseBuffCode);

            if (null == data)
            {
                return CBuffBaseData.eBUFFTYPE.NONE;
            }

            return data.MemBuffBaseType;
        }

        /// <summary>
        /// 버프 우선도
        /// </summary>
        public int GetBuffPriority()
        {
            CBuffBaseData data = COtherXMLParser.GetInstance.GetBuffBaseData(MemBaseBuffCode);

            if (null == data)
            {
                // -1 keeps a missing base record apart from a real priority of 0.
                return -1;
            }

            return data.MemBuffBasePriority;
        }
        

        /// <summary>
        /// 확률\n
        /// level_ 버프 레벨 ( 보스 버프의 경우 모든정보에 레벨 요소 참조함 )
        /// </summary>
        public float GetProbability( int level_ )
        {
            // When the base flag is off, level_ is ignored and the raw table value is returned.
            if( false == MemIsBuffBasd )
            {
                return MemProbability;
            }

            CBuffBaseData data = COtherXMLParser.GetInstance.GetBuffBaseData( MemBaseBuffCode );

            if( null == data )
            {
                return MemProbability;
            }

            if( null == data.MemBuffLevelDataList )
            {
                // 레벨 데이터 없음
                return MemProbability;
            }

            // level_ indexes the array directly, so level 0 uses the first entry. Only the upper
            // bound is checked, so level_ must not be negative.
            if( data.MemBuffLevelDataList.Length <= level_ )
            {
                // 레벨 데이터 보다 큼
                return MemProbability;
            }

            CBuffBaseLevelData LevelData = data.MemBuffLevelDataList[level_];

            if( null == LevelData )
            {
                return MemProbability;
            }

            // Example: a base probability of 20 and a level addition of 5 give 25.
            return ( MemProbability + LevelData.MemProbability );
        }

        /// <summary>
        /// 기초 설명치\n
        /// level_ 버프 레벨 ( 보스 버프의 경우 모든정보에 레벨 요소 참조함 )
        /// </summary>
        public float GetValue(int level_)
        {
            

            // Same fallbacks as GetProbability: flag off, no base record, no level list, level out
            // of range, or a null entry all return the raw value.
            if( false == MemIsBuffBasd )
            {
                return MemValue;
            }

            CBuffBaseData data = COtherXMLParser.GetInstance.GetBuffBaseData(MemBaseBuffCode);

            if (null == data)
            {
                return MemValue;
            }
            
            if( null == data.MemBuffLevelDataList )
            {
                // 레벨 데이터 없음
                return MemValue;
            }

             if( data.MemBuffLevelDataList.Length <= level_ )
             {
                 // 레벨 데이터 보다 큼
                 return MemValue;
             }
            
            CBuffBaseLevelData LevelData = data.MemBuffLevelDataList[level_];

            if( null == LevelData )
            {
                return MemValue;
            }

            // Example: value 100 with a level addition of 30 gives 130.
            return ( MemValue + LevelData.MemValue );
        }

        /// <summary>
        /// 유지시간\n
        /// level_ 버프 레벨 ( 보스 버프의 경우 모든정보에 레벨 요소 참조함 )
        /// </summary>
        public float GetKeepTime(int level_)
        {
            // Same fallback chain as GetProbability. IsNow depends on this result.
            if( false == MemIsBuffBasd )
            {
                return MemKeepTime;
            }

            CBuffBaseData data = COtherXMLParser.GetInstance.GetBuffBaseData(MemBaseBuffCode);

            if (null == data)
            {
                return MemKeepTime;
            }
            
            if( null == data.MemBuffLevelDataList )
            {
                // 레벨 데이터 없음
                return MemKeepTime;
            }

             if( data.MemBuffLevelDataList.Length <= level_ )
             {
                 // 레벨 데이터 보다 큼
                 return MemKeepTime;
             }
            
            CBuffBaseLevelData LevelData = data.MemBuffLevelDataList[level_];

            if( null == LevelData )
            {
                return MemKeepTime;
            }

            return ( MemKeepTime + LevelData.MemKeepTime );
        }

        /// <summary>
        /// 주기\n
        /// level_ 버프 레벨 ( 보스 버프의 경우 모든정보에 레벨 요소 참조함 )
        /// </summary>
        public float GetRegularTime(int level_)
        {
            // Same fallback chain as GetProbability.
            if( false == MemIsBuffBasd )
            {
                return MemRegularTime;
            }

            CBuffBaseData data = COtherXMLParser.GetInstance.GetBuffBaseData(MemBaseBuffCode);

            if (null == data)
            {
                return MemRegularTime;
            }

            if( null == data.MemBuffLevelDataList )
            {
                // 레벨 데이터 없음
                return MemRegularTime;
            }

             if( data.MemBuffLevelDataList.Length <= level_ )
             {
                 // 레벨 데이터 보다 큼
                 return MemRegularTime;
             }
            
            CBuffBaseLevelData LevelData = data.MemBuffLevelDataList[level_];

            if( null == LevelData )
            {
                return MemRegularTime;
            }

            return ( MemRegularTime + LevelData.MemRegularTime );
        }

        /// <summary>
        /// 버프 설명\n
        /// level_ 버프 레벨 ( 보스 버프의 경우 모든정보에 레벨 요소 참조함 )
        /// </summary>
        public string GetExplan(int level_)
        {
            // Start from the unscaled values, so every early return below formats the raw table
            // numbers.
            float fProbability = MemProbability;
            float fValue = MemValue;
            float fKeepTime = MemKeepTime;
            float fReqularTime = MemRegularTime;

            if( false == MemIsBuffBasd )
            {
                return RepalceExplan( fProbability, fValue, fKeepTime, fReqularTime );
            }

            CBuffBaseData data = COtherXMLParser.GetInstance.GetBuffBaseData(MemBaseBuffCode);

            if (null == data)
            {
                return RepalceExplan( fProbability, fValue, fKeepTime, fReqularTime );
            }
            
            if( null == data.MemBuffLevelDataList )
            {
                // 레벨 데이터 없음
                return RepalceExplan( fProbability, fValue, fKeepTime, fReqularTime );
            }

             if( data.MemBuffLevelDataList.Length <= level_ )
             {
                 // 레벨 데이터 보다 큼
                return RepalceExplan( fProbability, fValue, fKeepTime, fReqularTime );
             }
            
            CBuffBaseLevelData LevelData = data.MemBuffLevelDataList[level_];

            if( null == LevelData )
            {
                return RepalceExplan( fProbability, fValue, fKeepTime, fReqularTime );
            }

            // All four additions come from the same level entry.
            fProbability += LevelData.MemProbability;
            fValue += LevelData.MemValue;
            fKeepTime += LevelData.MemKeepTime;
            fReqularTime += LevelData.MemRegularTime;

            return RepalceExplan( fProbability, fValue, fKeepTime, fReqularTime );
        }

        /// <summary>
        /// Replaces the placeholders &lt;p&gt;, &lt;v&gt;, &lt;k&gt; and &lt;r&gt;. With &lt;p&gt;%
        /// and a probability of 25 the text becomes 25%. float.ToString follows the current
        /// culture, so the decimal separator can be a comma. MemBuffExplan must be non-null.
        /// </summary>
        private string RepalceExplan( float probability_, float value_, float keepTime_, float reqularTime_ )
        {
            string buffExplan = MemBuffExplan.Replace( "<p>", probability_.ToString() );
            buffExplan = buffExplan.Replace( "<v>", value_.ToString() );
            buffExplan = buffExplan.Replace( "<k>", keepTime_.ToString() );
            buffExplan = buffExplan.Replace( "<r>", reqularTime_.ToString() );

            return buffExplan;
        }
        #endregion
    }
}
