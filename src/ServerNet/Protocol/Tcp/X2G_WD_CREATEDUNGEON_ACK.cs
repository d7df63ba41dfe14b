/*
 * Protobuf reply holding only a result, plus the check byte that Initialize sets to 1.
 */
using ServerNet.Protocol;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 게이트웨이 던젼 생성 성공 응답
/// </summary>
#region X2G_WD_CREATEDUNGEON_ACK
	[ProtoContract]
	public struct X2G_WD_CREATEDUNGEON_ACK : IProtocol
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
