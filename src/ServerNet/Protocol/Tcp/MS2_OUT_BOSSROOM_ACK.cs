/*
 * Reply carrying a result code and a check byte. Initialize sets only the check byte.
 */
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct MS2_OUT_BOSSROOM_ACK : IProtocol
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
