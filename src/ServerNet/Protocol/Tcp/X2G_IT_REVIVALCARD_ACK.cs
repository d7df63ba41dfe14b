/*
 * Reply with a result code and an int money value, plus the check byte Initialize sets.
 */
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct X2G_IT_REVIVALCARD_ACK : IProtocol
    {
        [ProtoMember(1)]
        public RESULT_T result;
        [ProtoMember(2)]
        public int money;
        [ProtoMember(3)]
        public byte check;

        public void Initialize()
        {
            check = 1;
        }
    }
}
