/*
 * Protobuf reply with a result and the loaded _stItemCollection list.
 */
using ServerNet.Protocol;
using ProtoBuf;
using System.Collections.Generic;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 캐릭터의 아이템 컬렉션 정보 불러오기 응답
/// </summary>
#region X2G_IT_LOAD_ITEMCOLLECTION_ACK
	[ProtoContract]
	public struct X2G_IT_LOAD_ITEMCOLLECTION_ACK : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public RESULT_T result;
		[ProtoMember(2)]
		public List<_stItemCollection> itemcollection;
		[ProtoMember(3)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			// Null becomes an empty list so the reply can be filled or sent without a null check.
			if (this.itemcollection == null)
				this.itemcollection = new List<_stItemCollection>();

			this.check = 1;
		}
	}
#endregion
}
