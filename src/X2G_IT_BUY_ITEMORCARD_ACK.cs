using ServerNet.Protocol.Tcp;
using ProtoBuf;
using System.Collections.Generic;

/// <summary>
/// 아이템 또는 카드 구매 응답
/// </summary>
#region X2G_IT_BUY_ITEMORCARD_ACK
[ProtoContract]
public struct X2G_IT_BUY_ITEMORCARD_ACK : IProtocol
{
	#region Field
	[ProtoMember(1)]
	public RESULT_T result;
	/// <summary>
	/// The gold left after the purchase, not the price.
	/// </summary>
	[ProtoMember(2)]
	public int money;
	[ProtoMember(3)]
	public List<_stItemData> itemdata;
	[ProtoMember(4)]
	public int totalCnt;
	[ProtoMember(5)]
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
