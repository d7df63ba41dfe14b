/*
 * Reply with a result and a list of item records. Initialize replaces a null list with an empty
 * one and sets check.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct X2G_CT_ITEM_ACK : IProtocol
    {
        [ProtoMember(1)]
        public RESULT_T result_;
        [ProtoMember(2)]
        public List<_stItemData> data;
        [ProtoMember(3)]
        public byte check;

        public void Initialize()
        {
            if (data == null)
            {
                data = new List<_stItemData>();
            }

            check = 1;
        }
    }
}
