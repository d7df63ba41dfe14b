/*
 * Protobuf reply listing billing events as uint values.
 */
using ServerNet.Protocol;
using ProtoBuf;
using System.Collections.Generic;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 결제 이벤트 처리
/// </summary>
#region X2G_BILLING_EVENT_ACK
	[ProtoContract]
	public struct X2G_BILLING_EVENT_ACK : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public List<uint> billingEventList;
		[ProtoMember(2)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			// A null list becomes an empty one, so a reply with no events still holds a usable
			// list.
			if (this.billingEventList == null)
				this.billingEventList = new List<uint>();

			this.check = 1;
		}
	}
#endregion
}
