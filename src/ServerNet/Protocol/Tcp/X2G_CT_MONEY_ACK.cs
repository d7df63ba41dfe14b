/*
 * Reply with a result code and aftervalues as a ulong, plus a check byte set by Initialize.
 */
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct X2G_CT_MONEY_ACK : IProtocol
    {
        [ProtoMember(1)]
        public RESULT_T result_;
        [ProtoMember(2)]
        public ulong aftervalues;
        [ProtoMember(3)]
        public byte check;

        public void Initialize()
        {
            check = 1;
        }
    }
}
