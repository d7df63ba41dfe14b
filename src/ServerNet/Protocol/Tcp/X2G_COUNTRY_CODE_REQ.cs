/*
 * Request with no payload except the check byte that Initialize sets to 1.
 */
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct X2G_COUNTRY_CODE_REQ : IProtocol
    {
        [ProtoMember(1)]
        public byte check;

        public void Initialize()
        {
            check = 1;
        }
    }
}
