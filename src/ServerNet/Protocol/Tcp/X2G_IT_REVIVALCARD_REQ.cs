/*
 * Request whose only member is the check byte, set to 1 by Initialize.
 */
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct X2G_IT_REVIVALCARD_REQ : IProtocol
    {
        [ProtoMember(1)]
        public byte check;

        public void Initialize()
        {
            check = 1;
        }
    }
}
