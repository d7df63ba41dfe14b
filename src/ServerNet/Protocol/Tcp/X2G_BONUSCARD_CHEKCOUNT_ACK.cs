/*
 * Reply with checkCount and isreward as bytes and expireTime as a long. Initialize sets only the
 * check byte.
 */
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct X2G_BONUSCARD_CHEKCOUNT_ACK : IProtocol
    {
        [ProtoMember(1)]
        public byte checkCount;
        [ProtoMember(2)]
        public byte isreward;
        [ProtoMember(3)]
        public long expireTime;
        [ProtoMember(4)]
        public byte check;

        public void Initialize()
        {
            check = 1;
        }
    }
}
