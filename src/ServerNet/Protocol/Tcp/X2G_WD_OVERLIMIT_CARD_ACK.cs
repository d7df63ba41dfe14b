/*
 * Reply with a result, maincardpk, charmoney and partcardpk. Initialize sets only the check byte.
 */
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct X2G_WD_OVERLIMIT_CARD_ACK : IProtocol
    {
        [ProtoMember(1)]
        public RESULT_T result_;
        [ProtoMember(2)]
        public uint maincardpk;
        [ProtoMember(3)]
        public int charmoney;
        /// <summary>
        /// Tags, not declaration order, fix each member's wire identity, so renumbering breaks
        /// peers reading this reply.
        /// </summary>
        [ProtoMember(4)]
        public uint partcardpk;
        [ProtoMember(5)]
        public byte check;

        public void Initialize()
        {
            check = 1;
        }
    }
}
