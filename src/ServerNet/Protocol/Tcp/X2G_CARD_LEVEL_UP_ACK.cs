/*
 * Protobuf reply giving a card slot's new level and experience.
 */
using ServerNet.Protocol;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 카드 레벨 업 응답
/// </summary>
#region X2G_CARD_LEVEL_UP_ACK
	[ProtoContract]
	public struct X2G_CARD_LEVEL_UP_ACK : IProtocol
	{
		#region Field
		/// <summary>
		/// slot and level_ are bytes, so each stays within 0 to 255.
		/// </summary>
		[ProtoMember(1)]
		public byte slot;
		[ProtoMember(2)]
		public byte level_;
		[ProtoMember(3)]
		public int exp_;
		[ProtoMember(4)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			this.check = 1;
		}
	}
#endregion
}
