/*
 * Coupon request carrying the cupcertify string and a category byte.
 */
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
    [ProtoContract]
    public struct X2G_WD_USE_COUPON_REQ : IProtocol
    {
        [ProtoMember(1)]
        public string cupcertify;
        [ProtoMember(2)]
        public byte category;
        [ProtoMember(3)]
        public byte check;

        public void Initialize()
        {
            // Null becomes empty text. A value that is already set is kept.
            if (cupcertify == null)
            {
                cupcertify = string.Empty;
            }

            check = 1;
        }
    }
}
