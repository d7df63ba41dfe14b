using ServerNet.Protocol;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 로그인 응답
/// </summary>
#region X2G_AC_LOGIN_ACK
	[ProtoContract]
	public struct X2G_AC_LOGIN_ACK : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public RESULT_T result;
		[ProtoMember(2)]
		public uint accountpk;
		/// <summary>
		/// The login ID the server keeps for the account; empty when it keeps none.
		/// </summary>
		[ProtoMember(3)]
		public string uniquecode;
		[ProtoMember(4)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			if (this.uniquecode == null)
				this.uniquecode = string.Empty;

			this.check = 1;
		}
	}
#endregion
}
