using ServerNet.Protocol;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 계정 연동 응답
/// </summary>
#region X2G_AC_INTERLOCK_ACK
	[ProtoContract]
	public struct X2G_AC_INTERLOCK_ACK : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public RESULT_T result;
		/// <summary>
		/// The account ID the game was linked to, kept as the login ID for reconnects.
		/// </summary>
		[ProtoMember(2)]
		public string account;
		[ProtoMember(3)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			if (this.account == null)
				this.account = string.Empty;

			this.check = 1;
		}
	}
#endregion
}
