/*
 * Reply with a result and a list of friend records. Initialize makes sure the list exists and sets
 * check to 1.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct MS2_ML_MAILBOX_INSERT_HONORPOINT_ACK : IProtocol
    {
        [ProtoMember(1)]
        public RESULT_T result_;
        [ProtoMember(2)]
        public List<_stFriendInfo> frienddata_;
        [ProtoMember(3)]
        public byte check;

        public void Initialize()
        {
            // A default struct, or a decoded message with no list entries, can leave frienddata_
            // null. An empty list lets callers loop without a null test.
            if (frienddata_ == null)
            {
                frienddata_ = new List<_stFriendInfo>();
            }

            check = 1;
        }
    }
}
