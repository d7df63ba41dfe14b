/*
 * Disconnect notice whose only content is the check byte, which Initialize sets to 1.
 */
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct B2G_AC_DISCONNECT_NTF : IProtocol
    {
        [ProtoMember(1)]
        public byte check;

        public void Initialize()
        {
            check = 1;
        }
    }
}
