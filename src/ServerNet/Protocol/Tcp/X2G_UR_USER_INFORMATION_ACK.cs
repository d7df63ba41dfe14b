/*
 * Reply with a result, a type byte and a list of user information records. Initialize makes the
 * list non-null and sets check.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct X2G_UR_USER_INFORMATION_ACK : IProtocol
    {
        [ProtoMember(1)]
        public RESULT_T result;
        [ProtoMember(2)]
        public byte type;
        [ProtoMember(3)]
        public List<_stUserInformation> vecUserInformation;
        [ProtoMember(4)]
        public byte check;

        public void Initialize()
        {
            // A null list becomes empty, so readers can loop over vecUserInformation even when no
            // records came back. An existing list is kept.
            if (vecUserInformation == null)
            {
                vecUserInformation = new List<_stUserInformation>();
            }

            check = 1;
        }
    }
}
