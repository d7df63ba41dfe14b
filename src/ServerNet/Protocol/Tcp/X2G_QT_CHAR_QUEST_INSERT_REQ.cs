/*
 * Protobuf request sending a ushort quest code; Initialize sets check to 1.
 */
using ServerNet.Protocol;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 유저 퀘스트 등록 요청
/// </summary>
#region X2G_QT_CHAR_QUEST_INSERT_REQ
	[ProtoContract]
	public struct X2G_QT_CHAR_QUEST_INSERT_REQ : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public ushort questcode;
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
