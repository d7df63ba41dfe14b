/*
 * Request pairing a slot byte with a uint pk. Initialize sets check to 1 and leaves both
 * untouched.
 */
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct X2G_IT_CARD_EQUIP_UPDATE_REQ : IProtocol
    {
        [ProtoMember(1)]
        public byte slot;
        [ProtoMember(2)]
        public uint pk;
        [ProtoMember(3)]
        public byte check;

        public void Initialize()
        {
            check = 1;
        }
    }
}
