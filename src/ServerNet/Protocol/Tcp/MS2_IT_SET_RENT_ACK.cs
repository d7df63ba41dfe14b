/*
 * Rent reply carrying a result, the friendpk it refers to, a time value held as a long, and a
 * check byte set by Initialize.
 */
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct MS2_IT_SET_RENT_ACK : IProtocol
    {
        [ProtoMember(1)]
        public RESULT_T result;
        [ProtoMember(2)]
        public uint friendpk;
        [ProtoMember(3)]
        public long time;
        [ProtoMember(4)]
        public byte check;

        public void Initialize()
        {
            check = 1;
        }
    }
}
