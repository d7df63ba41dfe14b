namespace ObleBex
{

    /// <summary>
    /// 전투 사운드\n
    /// SKILL_START 스킬시작시 사운드 \n
    /// TEXT_KEY 스킬 텍스트키 발생시 사운드 \n
    /// </summary>
    public class CBattleSoundData
    {
        /// <summary>
        /// SKILL_START is 0 and TEXT_KEY is 1, matching the play-timing numbers described on
        /// MemCompare. Reordering the members changes those values.
        /// </summary>
        public enum eBattleSoundCompare : int
        {
            SKILL_START,
            TEXT_KEY
        }

        #region METHOD

        /// <summary>
        /// Defaults to playing at skill start, with skill code 0 and no sound name.
        /// </summary>
        public CBattleSoundData()
        {
            MemCompare = eBattleSoundCompare.SKILL_START;
            MemSkillCode = 0;
            MemSoundName = string.Empty;
            MemTextKeyParam = string.Empty;
        }

        #endregion

        #region PROPERTY MEMBER

        /// <summary>
        /// 재생시점
        /// 0 스킬시작시\n
        /// 1 스킬 텍스트키발생시
        /// </summary>
        public eBattleSoundCompare MemCompare;

        /// <summary>
        /// 스킬코드
        /// </summary>
        public int MemSkillCode;

        /// <summary>
        /// 사운드 이름
        /// </summary>
        public string MemSoundName;

        /// <summary>
        /// 사운드 재생시점이 텍스트키의 경우 만족조건
        /// </summary>
        public string MemTextKeyParam;
        #endregion
    }
}
