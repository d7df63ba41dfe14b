/*
 * Reply to a friend removal: a result code, the friendpk_ it concerns, and a check byte that
 * Initialize sets to 1.
 */
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct MS2_FR_FRIEND_DELETE_ACK : IProtocol
    {
        [ProtoMember(1)]
        public RESULT_T result_;
        [ProtoMember(2)]
        public uint friendpk_;
        [ProtoMember(3)]
        public byte check;

        public void Initialize()
        {
            check = 1;
        }
    }
}
