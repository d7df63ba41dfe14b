/*
 * Notice delivering a batch of chat entries. Initialize makes sure the list exists and sets check
 * to 1.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct X2G_BD_CHAT_NTF : IProtocol
    {
        [ProtoMember(1)]
        public List<_stChattingData> chatdata;
        [ProtoMember(2)]
        public byte check;

        public void Initialize()
        {
            // A null list becomes empty, so handlers can loop over chatdata directly.
            if (chatdata == null)
            {
                chatdata = new List<_stChattingData>();
            }

            check = 1;
        }
    }
}
