namespace ObleBex
{
    /// <summary>
    /// 용병 화면 공용 상태: which lobby shows the soldiers, and the character model shown there.
    /// </summary>
    public class CSoldierData
    {
        /// <summary>
        /// 캐릭터 모델 회전 단계
        /// </summary>
        public enum eModelRotStart
        {
            OnePonit,
            TwoPonit,
            EndPonit,
        }

        public enum eLobbyState
        {
            None,
            FriendLobby,
        }

        private static CSoldierData Instance;

        public static CSoldierData GetInstance
        {
            get
            {
                if (null == Instance)
                {
                    Instance = new CSoldierData();
                }
                return Instance;
            }
        }

        public eLobbyState MemLobbyState = eLobbyState.None;

        /// <summary>
        /// Set when the soldier view has to refresh.
        /// </summary>
        public bool MemUpdata = false;

        /// <summary>
        /// Drops the character models the loader cloned for display.
        /// </summary>
        public void DestroyMyCharacterModel()
        {
            CLoaderCharacterManager.GetInstance.CloneCharacterClear();
            CLoaderCharacterManager.GetInstance.AnotherCharacterMemoryClear();
        }
    }
}
