/*
 * Requests one mailbox page. Page is a byte, so only pages 0 to 255 can be asked for.
 */
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct MS2_ML_MAILBOX_LIST_REQ : IProtocol
    {
        [ProtoMember(1)]
        public byte page;
        [ProtoMember(2)]
        public byte check;

        public void Initialize()
        {
            check = 1;
        }
    }
}
