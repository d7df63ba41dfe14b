/*
 * Protobuf notice with a categorize byte and an int bonus; Initialize sets only check.
 */
using ServerNet.Protocol;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
#region X2G_CH_PICKUP_BONUS_NTF
	[ProtoContract]
	public struct X2G_CH_PICKUP_BONUS_NTF : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public byte categorize;
		[ProtoMember(2)]
		public int bonus;
		[ProtoMember(3)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			this.check = 1;
		}
	}
#endregion
}
