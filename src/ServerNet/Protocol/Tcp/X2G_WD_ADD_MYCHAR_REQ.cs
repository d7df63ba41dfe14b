/*
 * Request carrying one code byte. Initialize sets check to 1 and leaves code as it is.
 */
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct X2G_WD_ADD_MYCHAR_REQ : IProtocol
    {
        [ProtoMember(1)]
        public byte code;
        [ProtoMember(2)]
        public byte check;

        public void Initialize()
        {
            check = 1;
        }
    }
}
