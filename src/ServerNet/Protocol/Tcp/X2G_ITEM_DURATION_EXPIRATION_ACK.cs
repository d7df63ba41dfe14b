/*
 * Protobuf reply listing uint values in remainDurationList; Initialize sets only check and does
 * not create the list, so it may be null.
 */
using ServerNet.Protocol;
using ProtoBuf;
using System.Collections.Generic;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 기간이 만료되는 인벤토리 아이템 리스트
/// </summary>
#region X2G_ITEM_DURATION_EXPIRATION_ACK
	[ProtoContract]
	public struct X2G_ITEM_DURATION_EXPIRATION_ACK : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public List<uint> remainDurationList;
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
