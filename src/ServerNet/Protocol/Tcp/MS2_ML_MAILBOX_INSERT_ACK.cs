/*
 * Reply with a result code and a list of mailbox entries. Initialize sets check_ to 1 but does not
 * create the list, so mailbox can still be null afterward.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct MS2_ML_MAILBOX_INSERT_ACK : IProtocol
    {
        [ProtoMember(1)]
        public RESULT_T result_;
        [ProtoMember(2)]
        public List<_stMailBoxInfo> mailbox;
        [ProtoMember(3)]
        public byte check_;

        public void Initialize()
        {
            check_ = 1;
        }
    }
}
