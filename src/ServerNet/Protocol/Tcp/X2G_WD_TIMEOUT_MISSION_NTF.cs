using ServerNet.Protocol;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 타임 어택 타임 아웃 공지
/// </summary>
#region X2G_WD_TIMEOUT_MISSION_NTF
	[ProtoContract]
	public struct X2G_WD_TIMEOUT_MISSION_NTF : IProtocol
	{
		#region Field
		/// <summary>
		/// A notice with no payload. Its arrival is the whole message.
		/// </summary>
		[ProtoMember(1)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			this.check = 1;
		}
	}
#endregion
}
