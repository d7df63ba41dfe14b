/*
 * Reply to an item pickup with its result and item data; Initialize gives a null itemdata an empty
 * list, so readers can iterate it, and sets check to 1.
 */
using ServerNet.Protocol.Tcp;
using ProtoBuf;
using System.Collections.Generic;

/// <summary>
/// 아이템 획득 응답
/// </summary>
#region X2G_IT_PICKUP_ITEM_ACK
[ProtoContract]
public struct X2G_IT_PICKUP_ITEM_ACK : IProtocol
{
	#region Field
	[ProtoMember(1)]
	public RESULT_T result;
	[ProtoMember(2)]
	public List<_stItemData> itemdata;
	[ProtoMember(3)]
	public byte check;
	#endregion //Field

	public void Initialize()
	{
		if (this.itemdata == null)
			this.itemdata = new List<_stItemData>();

		this.check = 1;
	}
}
#endregion
