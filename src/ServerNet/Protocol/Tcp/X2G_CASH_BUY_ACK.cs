/*
 * Protobuf reply to a shop cash purchase with result, shop event check, shop code, character key
 * and cash; every member is a value type, so Initialize sets only check.
 */
using ServerNet.Protocol;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 상점 캐쉬 구매
/// </summary>
#region X2G_CASH_BUY_ACK
	[ProtoContract]
	public struct X2G_CASH_BUY_ACK : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public RESULT_T result;
		[ProtoMember(2)]
		public uint shopeventcheck;
		[ProtoMember(3)]
		public uint shopcode;
		[ProtoMember(4)]
		public uint charPk;
		[ProtoMember(5)]
		public int cash;
		[ProtoMember(6)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			this.check = 1;
		}
	}
#endregion
}
