/*
 * Reply with a result, MemRankPk as a long, MemRank and MemTotalCnt as ints, and a list of ranking
 * entries.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct X2G_VS_CHAR_RANK_BATTLE_CHECK_IN_ACK : IProtocol
    {
        [ProtoMember(1)]
        public RESULT_T result;
        [ProtoMember(2)]
        public long MemRankPk;
        [ProtoMember(3)]
        public int MemRank;
        [ProtoMember(4)]
        public int MemTotalCnt;
        [ProtoMember(5)]
        public List<_sRankingUsers> lstRankInfo;
        [ProtoMember(6)]
        public byte check;

        public void Initialize()
        {
            // A null list becomes empty, so readers can loop over lstRankInfo even when no entries
            // came back. An existing list is kept.
            if (lstRankInfo == null)
            {
                lstRankInfo = new List<_sRankingUsers>();
            }

            check = 1;
        }
    }
}
