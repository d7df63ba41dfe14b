/*
 * Level lookup request keyed by nick. Initialize turns a null nick into an empty string and sets
 * check to 1.
 */
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct X2G_UR_USER_LEVEL_REQ : IProtocol
    {
        [ProtoMember(1)]
        public string nick;
        [ProtoMember(2)]
        public byte check;

        public void Initialize()
        {
            if (nick == null)
            {
                nick = string.Empty;
            }

            check = 1;
        }
    }
}
