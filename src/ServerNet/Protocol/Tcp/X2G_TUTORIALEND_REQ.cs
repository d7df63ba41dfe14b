/*
 * Protobuf request with one state_ byte; Initialize sets check to 1.
 */
using ServerNet.Protocol;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 튜토리얼 기록 요청
/// </summary>
#region X2G_TUTORIALEND_REQ
	[ProtoContract]
	public struct X2G_TUTORIALEND_REQ : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public byte state_;
		[ProtoMember(2)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			this.check = 1;
		}
	}
#endregion
}
