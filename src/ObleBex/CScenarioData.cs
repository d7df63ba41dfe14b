namespace ObleBex
{
    /// <summary>
    /// 시나리오 대사 한 줄
    /// </summary>
    public class CScenarioData
    {
        /// <summary>
        /// 던전 시작 / 클리어 때
        /// </summary>
        public enum eScenarioSpot
        {
            DGSTART,
            DGCLEAR,
        }

        public enum eTalkDirection
        {
            LEFT,
        }

        public CScenarioData()
        {
            MemTalkText = string.Empty;
            MemName = string.Empty;
        }

        public int MemQuestNum;
        public int MemDungeonNum;
        public eScenarioSpot MemScenarioSpot;

        /// <summary>
        /// 대사 순서
        /// </summary>
        public int MemTalkNum;

        /// <summary>
        /// 말하는 캐릭터 이미지 번호
        /// </summary>
        public int MemTalkTargetImage;

        public eTalkDirection MemTalkDirection;

        /// <summary>
        /// 대사 (번역 텍스트)
        /// </summary>
        public string MemTalkText;

        public int MemDirectCamera;

        /// <summary>
        /// 말하는 NPC 이름 (번역 텍스트)
        /// </summary>
        public string MemName;
    }
}
