/*
 * Protobuf reply with four short slot values; all are value types, so Initialize sets only check.
 */
using ServerNet.Protocol;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 단축키 정보
/// </summary>
#region X2G_IT_LOAD_FAST_SLOT_ACK
	[ProtoContract]
	public struct X2G_IT_LOAD_FAST_SLOT_ACK : IProtocol
	{
		#region Field
		/// <summary>
		/// Each slot is a short, holding -32768 to 32767, and is 0 until assigned.
		/// </summary>
		[ProtoMember(1)]
		public short slot1;
		[ProtoMember(2)]
		public short slot2;
		[ProtoMember(3)]
		public short slot3;
		[ProtoMember(4)]
		public short slot4;
		[ProtoMember(5)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			this.check = 1;
		}
	}
#endregion
}
