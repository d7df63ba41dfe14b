/*
 * Request carrying a single review byte. Initialize sets only the check byte.
 */
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct X2G_REVIEW_UPDATE_REQ : IProtocol
    {
        [ProtoMember(1)]
        public byte review;
        [ProtoMember(2)]
        public byte check;

        public void Initialize()
        {
            check = 1;
        }
    }
}
