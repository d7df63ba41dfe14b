/*
 * Request with a level, a ushort code, an enchant value and check bytes at tags 1 and 5.
 * Initialize sets only check_ at tag 5.
 */
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct X2G_CT_MERCENARY_REQ : IProtocol
    {
        [ProtoMember(1)]
        public byte check;
        [ProtoMember(2)]
        public byte level;
        [ProtoMember(3)]
        public ushort code;
        [ProtoMember(4)]
        public byte enchantvalue;
        [ProtoMember(5)]
        public byte check_;

        public void Initialize()
        {
            check_ = 1;
        }
    }
}
