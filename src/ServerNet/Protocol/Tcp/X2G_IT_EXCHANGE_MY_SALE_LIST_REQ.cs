/*
 * Protobuf request with no payload beyond the check byte, which Initialize sets to 1.
 */
using ServerNet.Protocol;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 거래소 판매 목록 요청
/// </summary>
#region X2G_IT_EXCHANGE_MY_SALE_LIST_REQ
	[ProtoContract]
	public struct X2G_IT_EXCHANGE_MY_SALE_LIST_REQ : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			this.check = 1;
		}
	}
#endregion
}
