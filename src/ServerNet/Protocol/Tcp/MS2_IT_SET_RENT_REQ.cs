/*
 * Rent request naming one friendpk. Initialize sets check to 1 and leaves friendpk untouched.
 */
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct MS2_IT_SET_RENT_REQ : IProtocol
    {
        [ProtoMember(1)]
        public uint friendpk;
        [ProtoMember(2)]
        public byte check;

        public void Initialize()
        {
            check = 1;
        }
    }
}
