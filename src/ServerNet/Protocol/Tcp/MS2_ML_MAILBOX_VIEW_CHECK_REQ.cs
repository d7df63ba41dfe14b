/*
 * Request with no content beyond the check byte that Initialize sets to 1.
 */
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct MS2_ML_MAILBOX_VIEW_CHECK_REQ : IProtocol
    {
        [ProtoMember(1)]
        public byte check;

        public void Initialize()
        {
            check = 1;
        }
    }
}
