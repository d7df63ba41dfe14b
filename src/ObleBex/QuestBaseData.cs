namespace ObleBex
{
    /// <summary>
    /// 퀘스트 기본 정보
    /// </summary>
    public class QuestBaseData
    {
        public QuestBaseData()
        {
            Name = string.Empty;
            Explain = string.Empty;
            NextExplain = string.Empty;
            SucExplain = string.Empty;
            Condition1 = string.Empty;
            Condition2 = string.Empty;
        }

        /// <summary>
        /// 퀘스트 코드
        /// </summary>
        public int code;

        public int Type;

        /// <summary>
        /// 이름과 설명들 (번역 텍스트)
        /// </summary>
        public string Name;
        public string Explain;
        public string NextExplain;
        public string SucExplain;
        public string Condition1;
        public string Condition2;

        /// <summary>
        /// 퀘스트를 주는 NPC / 완료하는 NPC
        /// </summary>
        public int GiveNpc;
        public int SuccessNpc;

        /// <summary>
        /// 먼저 끝내야 하는 퀘스트
        /// </summary>
        public int CompleteQuest;

        /// <summary>
        /// 퀘스트 던전
        /// </summary>
        public uint DungeonID;

        /// <summary>
        /// 자동 이동 도착 지점 ID
        /// </summary>
        public int AutoMoveID;
    }
}
