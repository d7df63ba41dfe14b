/*
 * Protobuf request with a ushort quest code and a byte order; Initialize sets only check.
 */
using ServerNet.Protocol;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 퀘스트 보상 요청
/// </summary>
#region X2G_QT_CHAR_QUEST_REWARD_REQ
	[ProtoContract]
	public struct X2G_QT_CHAR_QUEST_REWARD_REQ : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public ushort questcode;
		[ProtoMember(2)]
		public byte order;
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
