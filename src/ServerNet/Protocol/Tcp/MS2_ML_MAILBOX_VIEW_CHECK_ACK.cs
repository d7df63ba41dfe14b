/*
 * Reply carrying only a result code and the check byte, which Initialize sets to 1.
 */
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct MS2_ML_MAILBOX_VIEW_CHECK_ACK : IProtocol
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
