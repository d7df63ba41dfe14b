/*
 * Holds the reward texts of one map's dungeon, identified by MemMapCode.
 */
namespace ObleBex
{
    /// <summary>
    /// 던전 보상 문구, one per difficulty
    /// </summary>
    public class DungeonRewardData
    {
        /// <summary>
        /// Every text starts empty rather than null, so a text that is never set reads as an empty
        /// string.
        /// </summary>
        public DungeonRewardData()
        {
            MemEasy = string.Empty;
            MemNormal = string.Empty;
            MemHard = string.Empty;
            MemHell = string.Empty;
        }

        public int MemMapCode;
        public string MemEasy;
        public string MemNormal;
        public string MemHard;
        public string MemHell;
    }
}
