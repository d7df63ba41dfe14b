/*
 * Protobuf reply with a result and the updated _stCardCollection list, with the same members and
 * tags as X2G_IT_LOAD_CARDCOLLECTION_ACK.
 */
using ServerNet.Protocol;
using ProtoBuf;
using System.Collections.Generic;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 캐릭터의 카드 컬렉션 정보 업데이트 응답
/// </summary>
#region X2G_IT_CARD_COLLECTION_UPDATE_ACK
	[ProtoContract]
	public struct X2G_IT_CARD_COLLECTION_UPDATE_ACK : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public RESULT_T result;
		[ProtoMember(2)]
		public List<_stCardCollection> cardcollection;
		[ProtoMember(3)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			// A null list becomes empty; an existing one is kept.
			if (this.cardcollection == null)
				this.cardcollection = new List<_stCardCollection>();

			this.check = 1;
		}
	}
#endregion
}
