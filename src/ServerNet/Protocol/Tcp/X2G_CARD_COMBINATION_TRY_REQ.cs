/*
 * Combination request naming the character, a combination type and two card keys, left and right.
 */
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct X2G_CARD_COMBINATION_TRY_REQ : IProtocol
    {
        [ProtoMember(1)]
        public uint charpk;
        [ProtoMember(2)]
        public byte combinationtype;
        /// <summary>
        /// The two card keys travel as separate members 3 and 4. Initialize does not inspect them.
        /// </summary>
        [ProtoMember(3)]
        public uint left_combinationcardpk;
        [ProtoMember(4)]
        public uint right_combinationcardpk;
        [ProtoMember(5)]
        public byte check;

        public void Initialize()
        {
            check = 1;
        }
    }
}
