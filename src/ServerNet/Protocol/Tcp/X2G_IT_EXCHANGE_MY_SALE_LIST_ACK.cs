/*
 * Protobuf reply with a result and _stExchangeItem_Info entries for the sale list.
 */
using ServerNet.Protocol;
using ProtoBuf;
using System.Collections.Generic;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 거래소 판매 목록 응답
/// </summary>
#region X2G_IT_EXCHANGE_MY_SALE_LIST_ACK
	[ProtoContract]
	public struct X2G_IT_EXCHANGE_MY_SALE_LIST_ACK : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public RESULT_T result;
		[ProtoMember(2)]
		public List<_stExchangeItem_Info> iteminfo;
		[ProtoMember(3)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			// Guarantees a non-null list, which is empty when there is nothing to list.
			if (this.iteminfo == null)
				this.iteminfo = new List<_stExchangeItem_Info>();

			this.check = 1;
		}
	}
#endregion
}
