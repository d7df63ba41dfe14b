/*
 * Request carrying a uint code between two check bytes. Initialize sets only check_ at tag 3.
 */
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct X2G_CT_QNA_REQ : IProtocol
    {
        [ProtoMember(1)]
        public byte check;
        [ProtoMember(2)]
        public uint code;
        [ProtoMember(3)]
        public byte check_;

        public void Initialize()
        {
            check_ = 1;
        }
    }
}
