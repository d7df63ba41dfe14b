/*
 * Protobuf reply holding the result of character creation; Initialize sets check to 1 and nothing
 * else.
 */
using ServerNet.Protocol;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 캐릭터 생성 응답
/// </summary>
#region X2G_CH_CREATE_CHAR_ACK
	[ProtoContract]
	public struct X2G_CH_CREATE_CHAR_ACK : IProtocol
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
