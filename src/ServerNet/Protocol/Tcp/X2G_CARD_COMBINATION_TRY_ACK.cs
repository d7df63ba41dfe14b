/*
 * Reply to a combination attempt. It holds the result, charpk, the combination type, money, the
 * cards consumed and the cards produced. Initialize gives both lists a value and sets check to 1.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct X2G_CARD_COMBINATION_TRY_ACK : IProtocol
    {
        [ProtoMember(1)]
        public RESULT_T result;
        [ProtoMember(2)]
        public uint charpk;
        [ProtoMember(3)]
        public byte combinationtype;
        [ProtoMember(4)]
        public int money;
        [ProtoMember(5)]
        public List<_stCardCombinationDestroyData> combinationcard;
        [ProtoMember(6)]
        public List<_stMercenaryData> outputcard;
        [ProtoMember(7)]
        public byte check;

        public void Initialize()
        {
            // Each list is created only when it is null, so entries added before Initialize runs
            // are kept.
            if (combinationcard == null)
            {
                combinationcard = new List<_stCardCombinationDestroyData>();
            }

            if (outputcard == null)
            {
                outputcard = new List<_stMercenaryData>();
            }

            check = 1;
        }
    }
}
