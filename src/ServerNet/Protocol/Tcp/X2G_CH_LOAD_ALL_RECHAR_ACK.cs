/*
 * Protobuf reply carrying a single uint mycharid; Initialize only sets check to 1.
 */
using ServerNet.Protocol;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 캐릭터 재생 리스트 응답
/// </summary>
#region X2G_CH_LOAD_ALL_RECHAR_ACK
	[ProtoContract]
	public struct X2G_CH_LOAD_ALL_RECHAR_ACK : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public uint mycharid;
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
