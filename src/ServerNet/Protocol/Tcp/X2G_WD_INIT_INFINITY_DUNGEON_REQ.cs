/*
 * Request with an iscost byte and a ushort tagetfloor, so floors 0 to 65535 fit. Initialize sets
 * only check.
 */
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct X2G_WD_INIT_INFINITY_DUNGEON_REQ : IProtocol
    {
        [ProtoMember(1)]
        public byte iscost;
        [ProtoMember(2)]
        public ushort tagetfloor;
        [ProtoMember(3)]
        public byte check;

        public void Initialize()
        {
            check = 1;
        }
    }
}
