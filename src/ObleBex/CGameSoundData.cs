namespace ObleBex
{
    /// <summary>
    /// 게임에서 사용하는 사운드 정보
    /// </summary>
    public class CGameSoundData
    {
        #region METHOD

        /// <summary>
        /// Sound ID defaults to 0, and the name to empty.
        /// </summary>
        public CGameSoundData()
        {
            MemSoundID = 0;
            MemUseSoundName = string.Empty;
        }

        #endregion
        #region PROPERTY MEMBER

        /// <summary>
        /// 사운드 ID
        /// </summary>
        public int MemSoundID;

        /// <summary>
        /// 파일 이름
        /// </summary>
        public string MemUseSoundName;

        #endregion
    }


    /// <summary>
    /// 파일이 사용하는 사운드 정보
    /// </summary>
    public class CGameSoundDataEx
    {
        #region METHOD
        /// <summary>
        /// Holds only a file name, with no sound ID.
        /// </summary>
        public CGameSoundDataEx ()
        {
            MemUseSoundName = string.Empty;
        }
        #endregion
        #region PROPERTY MEMBER

        /// <summary>
        /// 파일 이름
        /// </summary>
        public string MemUseSoundName;
        #endregion
    }
}
