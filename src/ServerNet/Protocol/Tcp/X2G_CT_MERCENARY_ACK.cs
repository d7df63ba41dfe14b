/*
 * Reply with a result, a level byte and a list of mercenary records. Initialize makes the list
 * non-null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct X2G_CT_MERCENARY_ACK : IProtocol
    {
        [ProtoMember(1)]
        public RESULT_T result_;
        [ProtoMember(2)]
        public byte level;
        [ProtoMember(3)]
        public List<_stMercenaryData> data;
        [ProtoMember(4)]
        public byte check;

        public void Initialize()
        {
            // The list is created only when null, so records added before Initialize are kept.
            if (data == null)
            {
                data = new List<_stMercenaryData>();
            }

            check = 1;
        }
    }
}
