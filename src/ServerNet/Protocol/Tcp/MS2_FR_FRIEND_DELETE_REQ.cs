/*
 * Asks to remove the friend identified by friendpk_. Initialize only sets the check byte to 1.
 */
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct MS2_FR_FRIEND_DELETE_REQ : IProtocol
    {
        [ProtoMember(1)]
        public uint friendpk_;
        [ProtoMember(2)]
        public byte check;

        public void Initialize()
        {
            check = 1;
        }
    }
}
