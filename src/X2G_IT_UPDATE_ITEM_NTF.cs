/*
 * Notice of changed item counts as a list of _stUpdateItemcard entries; Initialize swaps a null
 * updateitem for an empty list and sets check to 1.
 */
using ServerNet.Protocol.Tcp;
using ProtoBuf;
using System.Collections.Generic;

/// <summary>
/// 아이템 갯수 갱신 알림
/// </summary>
#region X2G_IT_UPDATE_ITEM_NTF
[ProtoContract]
public struct X2G_IT_UPDATE_ITEM_NTF : IProtocol
{
	#region Field
	[ProtoMember(1)]
	public List<_stUpdateItemcard> updateitem;
	[ProtoMember(2)]
	public byte check;
	#endregion //Field

	public void Initialize()
	{
		if (this.updateitem == null)
			this.updateitem = new List<_stUpdateItemcard>();

		this.check = 1;
	}
}
#endregion
