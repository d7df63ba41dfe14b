/*
 * Protobuf reply with a result and the ushort quest code it concerns; Initialize sets only check.
 */
using ServerNet.Protocol;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 유저 퀘스트 등록 응답
/// </summary>
#region X2G_QT_CHAR_QUEST_INSERT_ACK
	[ProtoContract]
	public struct X2G_QT_CHAR_QUEST_INSERT_ACK : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public RESULT_T result;
		[ProtoMember(2)]
		public ushort questcode;
		[ProtoMember(3)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			this.check = 1;
		}
	}
#endregion
}
