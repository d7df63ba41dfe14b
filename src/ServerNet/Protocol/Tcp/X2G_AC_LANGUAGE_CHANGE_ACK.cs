/*
 * Protobuf reply to a language change request. Initialize sets check to 1 and leaves result as
 * received.
 */
using ServerNet.Protocol;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 언어 변경 응답
/// </summary>
#region X2G_AC_LANGUAGE_CHANGE_ACK
	[ProtoContract]
	public struct X2G_AC_LANGUAGE_CHANGE_ACK : IProtocol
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
