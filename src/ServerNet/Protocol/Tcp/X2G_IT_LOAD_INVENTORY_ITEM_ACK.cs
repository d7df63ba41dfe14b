/*
 * Protobuf reply with a character key, a status byte and _stItemData entries.
 */
using ServerNet.Protocol;
using ProtoBuf;
using System.Collections.Generic;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 캐릭터의 인벤토리 정보 불러오기 응답
/// </summary>
#region X2G_IT_LOAD_INVENTORY_ITEM_ACK
	[ProtoContract]
	public struct X2G_IT_LOAD_INVENTORY_ITEM_ACK : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public uint charPK;
		[ProtoMember(2)]
		public byte status;
		[ProtoMember(3)]
		public List<_stItemData> itemdata;
		[ProtoMember(4)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			// Only the list is defaulted; charPK and status stay 0 until set.
			if (this.itemdata == null)
				this.itemdata = new List<_stItemData>();

			this.check = 1;
		}
	}
#endregion
}
