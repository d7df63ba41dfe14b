/*
 * Notice carrying message text, a MESSAGE_TYPE, a size byte and a check byte.
 */
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct X2G_ADMIN_MESSAGE_NTF : IProtocol
    {
        [ProtoMember(1)]
        public string message;
        [ProtoMember(2)]
        public MESSAGE_TYPE type;
        /// <summary>
        /// Size is a separate member. Nothing here derives it from message.
        /// </summary>
        [ProtoMember(3)]
        public byte size;
        [ProtoMember(4)]
        public byte check;

        public void Initialize()
        {
            // A null message is replaced with empty text, so readers need no null test. Text that
            // is already set is kept.
            if (message == null)
            {
                message = string.Empty;
            }

            check = 1;
        }
    }
}
