/*
 * Holds one world boss reward entry: drop data, texture number, name and rank. These default to a
 * new struct, zero, an empty string and zero.
 */
namespace ObleBex
{
    public class CWorldBossRewardData_Data
    {
        public _stBossDropBase MemRewardData;
        public int MemTexNum;
        public string MemName;
        public int MemItemRank;
        public CWorldBossRewardData_Data()
        {
            MemRewardData = new _stBossDropBase();
            MemTexNum = 0;
            MemName = string.Empty;
            MemItemRank = 0;
        }
    }
}
