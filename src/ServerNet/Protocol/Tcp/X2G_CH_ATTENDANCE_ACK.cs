/*
 * Protobuf attendance reply with result, count, a reward flag and a type byte; no member is a
 * reference, so Initialize sets only check.
 */
using ServerNet.Protocol;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
#region X2G_CH_ATTENDANCE_ACK
	[ProtoContract]
	public struct X2G_CH_ATTENDANCE_ACK : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public RESULT_T result;
		[ProtoMember(2)]
		public uint count;
		[ProtoMember(3)]
		public bool reward;
		[ProtoMember(4)]
		public byte type;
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
