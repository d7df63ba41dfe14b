/*
 * Request naming charpkofbossowner as a uint, plus a check byte that Initialize sets to 1.
 */
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct MS2_OUT_BOSSROOM_REQ : IProtocol
    {
        [ProtoMember(1)]
        public uint charpkofbossowner;
        [ProtoMember(2)]
        public byte check;

        public void Initialize()
        {
            check = 1;
        }
    }
}
