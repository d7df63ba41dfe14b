/*
 * Reply to item use as a list of _stUseItemChar entries; Initialize replaces a null useitem with
 * an empty list and sets check to 1.
 */
using ServerNet.Protocol.Tcp;
using ProtoBuf;
using System.Collections.Generic;

/// <summary>
/// 아이템 사용 응답
/// </summary>
#region X2G_IT_USE_ITEM_ACK
[ProtoContract]
public struct X2G_IT_USE_ITEM_ACK : IProtocol
{
	#region Field
	[ProtoMember(1)]
	public List<_stUseItemChar> useitem;
	[ProtoMember(2)]
	public byte check;
	#endregion //Field

	public void Initialize()
	{
		if (this.useitem == null)
			this.useitem = new List<_stUseItemChar>();

		this.check = 1;
	}
}
#endregion
