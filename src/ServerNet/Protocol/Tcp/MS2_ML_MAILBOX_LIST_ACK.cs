/*
 * One page of mailbox entries: the result, totalcount, the page number and the entries themselves.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct MS2_ML_MAILBOX_LIST_ACK : IProtocol
    {
        [ProtoMember(1)]
        public RESULT_T result;
        [ProtoMember(2)]
        public uint totalcount;
        /// <summary>
        /// Held as a byte, so page numbers run from 0 to 255.
        /// </summary>
        [ProtoMember(3)]
        public byte page;
        [ProtoMember(4)]
        public List<_stMailBoxInfo> mailboxdata;
        [ProtoMember(5)]
        public byte check;

        /// <summary>
        /// This is a struct, so calling Initialize on a copy, such as one read through a list
        /// indexer, leaves the original unchanged.
        /// </summary>
        public void Initialize()
        {
            // A null list becomes an empty one, so a page with no entries can still be iterated.
            if (mailboxdata == null)
            {
                mailboxdata = new List<_stMailBoxInfo>();
            }

            check = 1;
        }
    }
}
