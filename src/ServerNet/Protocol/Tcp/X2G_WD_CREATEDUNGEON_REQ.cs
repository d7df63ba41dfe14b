/*
 * Protobuf request with a uint zone code; Initialize sets only check.
 */
using ServerNet.Protocol;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 게이트웨이 던젼 생성 요청
/// </summary>
#region X2G_WD_CREATEDUNGEON_REQ
	[ProtoContract]
	public struct X2G_WD_CREATEDUNGEON_REQ : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public uint zonecode;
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
