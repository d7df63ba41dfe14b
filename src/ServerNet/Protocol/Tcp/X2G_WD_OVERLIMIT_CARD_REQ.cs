/*
 * Request naming two card keys, maincardpk and partcardpk. Initialize sets only the check byte to
 * 1.
 */
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct X2G_WD_OVERLIMIT_CARD_REQ : IProtocol
    {
        [ProtoMember(1)]
        public uint maincardpk;
        [ProtoMember(2)]
        public uint partcardpk;
        [ProtoMember(3)]
        public byte check;

        public void Initialize()
        {
            check = 1;
        }
    }
}
