/*
 * Reply holding only a result code and a check byte that Initialize sets to 1.
 */
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct X2G_BD_CHAT_ACK : IProtocol
    {
        [ProtoMember(1)]
        public RESULT_T result;
        [ProtoMember(2)]
        public byte check;

        public void Initialize()
        {
            check = 1;
        }
    }
}
