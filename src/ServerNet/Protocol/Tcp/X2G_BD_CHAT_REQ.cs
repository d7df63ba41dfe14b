/*
 * Chat send request with a type byte and the message text.
 */
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct X2G_BD_CHAT_REQ : IProtocol
    {
        [ProtoMember(1)]
        public byte type;
        [ProtoMember(2)]
        public string chatmsg;
        [ProtoMember(3)]
        public byte check;

        public void Initialize()
        {
            // Null text becomes an empty string. Text the caller already set is kept.
            if (chatmsg == null)
            {
                chatmsg = string.Empty;
            }

            check = 1;
        }
    }
}
