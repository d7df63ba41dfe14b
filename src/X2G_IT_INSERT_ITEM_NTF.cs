/*
 * Notice of items added to the inventory, serialized by protobuf; Initialize replaces a null
 * insertList with an empty one and sets check to 1.
 */
using ServerNet.Protocol.Tcp;
using ProtoBuf;
using System.Collections.Generic;

/// <summary>
/// 아이템 추가 알림
/// </summary>
#region X2G_IT_INSERT_ITEM_NTF
[ProtoContract]
public struct X2G_IT_INSERT_ITEM_NTF : IProtocol
{
	#region Field
	[ProtoMember(1)]
	public List<_stItemData> insertList;
	[ProtoMember(2)]
	public byte check;
	#endregion //Field

	public void Initialize()
	{
		if (this.insertList == null)
			this.insertList = new List<_stItemData>();

		this.check = 1;
	}
}
#endregion
