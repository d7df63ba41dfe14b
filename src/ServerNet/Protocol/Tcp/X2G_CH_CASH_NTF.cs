/*
 * Protobuf notice of a changed cash amount; Initialize sets check to 1 and leaves cash as
 * assigned.
 */
using ServerNet.Protocol;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 캐시 정보 변경 알림
/// </summary>
#region X2G_CH_CASH_NTF
	[ProtoContract]
	public struct X2G_CH_CASH_NTF : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public int cash;
		[ProtoMember(2)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			this.check = 1;
		}
	}
#endregion
}
