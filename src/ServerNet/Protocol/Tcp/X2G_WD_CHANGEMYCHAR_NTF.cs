/*
 * Notice pairing a charpk with a charcode byte. Initialize sets only the check byte to 1.
 */
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct X2G_WD_CHANGEMYCHAR_NTF : IProtocol
    {
        [ProtoMember(1)]
        public uint charpk;
        [ProtoMember(2)]
        public byte charcode;
        [ProtoMember(3)]
        public byte check;

        public void Initialize()
        {
            check = 1;
        }
    }
}
