/*
 * Protobuf reply carrying only the result of a nickname duplicate check, plus the check byte that
 * Initialize sets to 1.
 */
using ServerNet.Protocol;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 닉네임 중복확인 응답
/// </summary>
#region X2G_CH_CHECK_NICK_DUPLICATE_ACK
	[ProtoContract]
	public struct X2G_CH_CHECK_NICK_DUPLICATE_ACK : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public RESULT_T result;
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
