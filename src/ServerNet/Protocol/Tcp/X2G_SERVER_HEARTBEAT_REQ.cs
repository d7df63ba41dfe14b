/*
 * Request whose only member is check. protobuf-net leaves out zero-valued members, so setting
 * check to 1 keeps the message from being empty.
 */
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct X2G_SERVER_HEARTBEAT_REQ : IProtocol
    {
        [ProtoMember(1)]
        public byte check;

        public void Initialize()
        {
            check = 1;
        }
    }
}
