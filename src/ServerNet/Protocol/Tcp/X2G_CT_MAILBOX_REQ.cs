/*
 * Mailbox request holding comment and detail text, an include type, a count, a value, a grade and
 * a check byte.
 */
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct X2G_CT_MAILBOX_REQ : IProtocol
    {
        [ProtoMember(1)]
        public string comment;
        [ProtoMember(2)]
        public string detailText;
        [ProtoMember(3)]
        public eMAILBOX_INCLUDE_TYPE type;
        [ProtoMember(4)]
        public byte count;
        [ProtoMember(5)]
        public uint value;
        [ProtoMember(6)]
        public byte grade;
        [ProtoMember(7)]
        public byte check;

        public void Initialize()
        {
            // Both strings are overwritten without a null test, so call Initialize before filling
            // them or their text is lost.
            comment = string.Empty;
            detailText = string.Empty;
            check = 1;
        }
    }
}
