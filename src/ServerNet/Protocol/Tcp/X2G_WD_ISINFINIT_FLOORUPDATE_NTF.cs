/*
 * Protobuf notice with no payload beyond the check byte, which Initialize sets to 1.
 */
using ServerNet.Protocol;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 무한던전 층 업데이트
/// </summary>
#region X2G_WD_ISINFINIT_FLOORUPDATE_NTF
	[ProtoContract]
	public struct X2G_WD_ISINFINIT_FLOORUPDATE_NTF : IProtocol
	{
		#region Field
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
