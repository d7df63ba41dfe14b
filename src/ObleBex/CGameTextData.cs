namespace ObleBex
{
    /// <summary>
    /// 텍스트 정보\n
    /// 게임 텍스트 데이타를 저정해서 갖고 있는 클래스\n
    /// 언어군 별로 텍스트가 저장되어 있다.\n
    /// </summary>
    public class CGameTextData
    {
        #region METHOD

        /// <summary>
        /// Lamguage is not set here and stays null. Only the four language texts start empty.
        /// </summary>
        public CGameTextData()
        {
            Korean = string.Empty;
            English = string.Empty;
            Chinese = string.Empty;
            Japanes = string.Empty;
        }

        #endregion

        #region PROPERTY MEMBER

        public string Lamguage;
        public string Korean;
        public string English;
        public string Chinese;
        public string Japanes;

        #endregion
    }

}
