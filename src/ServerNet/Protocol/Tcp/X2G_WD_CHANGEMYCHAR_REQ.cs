/*
 * Request carrying one charcode byte. Initialize sets only the check byte to 1.
 */
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct X2G_WD_CHANGEMYCHAR_REQ : IProtocol
    {
        [ProtoMember(1)]
        public byte charcode;
        [ProtoMember(2)]
        public byte check;

        public void Initialize()
        {
            check = 1;
        }
    }
}
