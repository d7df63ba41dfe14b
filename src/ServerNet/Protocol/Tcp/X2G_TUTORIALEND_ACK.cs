/*
 * Protobuf reply with result, character key and a state_ byte; Initialize sets only check.
 */
using ServerNet.Protocol;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 튜토리얼 기록
/// </summary>
#region X2G_TUTORIALEND_ACK
	[ProtoContract]
	public struct X2G_TUTORIALEND_ACK : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public RESULT_T result_;
		[ProtoMember(2)]
		public uint charPk_;
		[ProtoMember(3)]
		public byte state_;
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
