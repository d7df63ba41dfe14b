/*
 * Reply with a result and a countrycode string. Initialize sets check to 1 and leaves countrycode
 * as it is, null included.
 */
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct X2G_COUNTRY_CODE_ACK : IProtocol
    {
        [ProtoMember(1)]
        public RESULT_T result;
        [ProtoMember(2)]
        public string countrycode;
        [ProtoMember(3)]
        public byte check;

        public void Initialize()
        {
            check = 1;
        }
    }
}
