/*
 * Request carrying one friendpk and a check byte that Initialize sets to 1.
 */
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct MS2_ML_MAILBOX_INSERT_HONORPOINT_REQ : IProtocol
    {
        [ProtoMember(1)]
        public uint friendpk;
        [ProtoMember(2)]
        public byte check;

        public void Initialize()
        {
            check = 1;
        }
    }
}
