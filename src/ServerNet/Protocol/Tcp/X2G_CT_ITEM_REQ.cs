/*
 * Item request with three option bytes, a ushort code, an enchant value, and check bytes at tags 1
 * and 7.
 */
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct X2G_CT_ITEM_REQ : IProtocol
    {
        [ProtoMember(1)]
        public byte check;
        [ProtoMember(2)]
        public byte op1;
        [ProtoMember(3)]
        public byte op2;
        [ProtoMember(4)]
        public byte op3;
        [ProtoMember(5)]
        public ushort code;
        [ProtoMember(6)]
        public byte enchantvalue;
        [ProtoMember(7)]
        public byte check_;

        public void Initialize()
        {
            // Only check_, at tag 7, is set here. The check member at tag 1 keeps whatever value
            // it already holds.
            check_ = 1;
        }
    }
}
