/*
 * Reply with a result, a level byte and the nickname it refers to.
 */
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct X2G_UR_USER_LEVEL_ACK : IProtocol
    {
        [ProtoMember(1)]
        public RESULT_T result;
        [ProtoMember(2)]
        public byte level;
        [ProtoMember(3)]
        public string nickname;
        [ProtoMember(4)]
        public byte check;

        public void Initialize()
        {
            // Null becomes empty, so readers can use nickname without a null test. A value that is
            // already set is kept.
            if (nickname == null)
            {
                nickname = string.Empty;
            }

            check = 1;
        }
    }
}
