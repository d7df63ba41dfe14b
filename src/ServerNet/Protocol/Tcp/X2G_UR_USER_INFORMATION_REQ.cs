/*
 * Lookup request keyed by nickname, with a type byte and a check byte.
 */
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct X2G_UR_USER_INFORMATION_REQ : IProtocol
    {
        [ProtoMember(1)]
        public string nickname;
        [ProtoMember(2)]
        public byte type;
        [ProtoMember(3)]
        public byte check;

        public void Initialize()
        {
            // A null nickname becomes empty text. A nickname that is already set is kept.
            if (nickname == null)
            {
                nickname = string.Empty;
            }

            check = 1;
        }
    }
}
