/*
 * Request with no content beyond the check byte, which Initialize sets to 1.
 */
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct X2G_FR_NPC_RENT_REQ : IProtocol
    {
        [ProtoMember(1)]
        public byte check;

        public void Initialize()
        {
            check = 1;
        }
    }
}
