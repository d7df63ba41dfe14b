/*
 * Protobuf reply with a result, a totalSendCnt byte and a shillInven list of _stMercenaryData.
 */
using ServerNet.Protocol;
using ProtoBuf;
using System.Collections.Generic;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 인벤토리 카드 응답
/// </summary>
#region X2G_IT_LOAD_CARD_ACK
	[ProtoContract]
	public struct X2G_IT_LOAD_CARD_ACK : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public RESULT_T result;
		/// <summary>
		/// A byte, so the count ranges from 0 to 255.
		/// </summary>
		[ProtoMember(2)]
		public byte totalSendCnt;
		[ProtoMember(3)]
		public List<_stMercenaryData> shillInven;
		[ProtoMember(4)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			// A null list becomes empty; an existing one is kept.
			if (this.shillInven == null)
				this.shillInven = new List<_stMercenaryData>();

			this.check = 1;
		}
	}
#endregion
}
