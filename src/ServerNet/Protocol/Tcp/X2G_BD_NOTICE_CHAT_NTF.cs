/*
 * Notice delivering a batch of notice chat entries, with a check byte.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct X2G_BD_NOTICE_CHAT_NTF : IProtocol
    {
        [ProtoMember(1)]
        public List<_stNoticeChattingData> noticedata;
        [ProtoMember(2)]
        public byte check;

        public void Initialize()
        {
            // A null list is replaced by an empty one, so callers can iterate noticedata without a
            // null test.
            if (noticedata == null)
            {
                noticedata = new List<_stNoticeChattingData>();
            }

            check = 1;
        }
    }
}
