using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct GS_BUY_CASH_ITEM_ACK : IProtocol
    {
        /// <summary>
        /// Reply to a cash item purchase. It carries a result code, cash, packed and shopCode
        /// values, and a check byte that Initialize sets to 1.
        /// </summary>
        [ProtoMember(1)]
        public RESULT_T resultCode;
        [ProtoMember(2)]
        public int cash;
        [ProtoMember(3)]
        public int packed;
        [ProtoMember(4)]
        public int shopCode;
        [ProtoMember(5)]
        public byte check;

        public void Initialize()
        {
            check = 1;
        }
    }
}
