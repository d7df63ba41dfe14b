/*
 * Request carrying values as a ulong between two check bytes. Initialize sets only check_, the
 * last one.
 */
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct X2G_CT_MONEY_REQ : IProtocol
    {
        [ProtoMember(1)]
        public byte check;
        [ProtoMember(2)]
        public ulong values;
        [ProtoMember(3)]
        public byte check_;

        public void Initialize()
        {
            check_ = 1;
        }
    }
}
