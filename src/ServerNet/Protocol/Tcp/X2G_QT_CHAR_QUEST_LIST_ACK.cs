/*
 * Protobuf reply with two lists, one of _stQuestUpdate entries and one of _stQuestProgressUpdate
 * entries.
 */
using ServerNet.Protocol;
using ProtoBuf;
using System.Collections.Generic;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 완료한 퀘스트 리스트 응답
/// </summary>
#region X2G_QT_CHAR_QUEST_LIST_ACK
	[ProtoContract]
	public struct X2G_QT_CHAR_QUEST_LIST_ACK : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public List<_stQuestUpdate> questdata;
		[ProtoMember(2)]
		public List<_stQuestProgressUpdate> progressdata;
		[ProtoMember(3)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			// Each list is defaulted on its own and only when null, so both are non-null
			// afterwards and existing entries are kept.
			if (this.questdata == null)
				this.questdata = new List<_stQuestUpdate>();

			if (this.progressdata == null)
				this.progressdata = new List<_stQuestProgressUpdate>();

			this.check = 1;
		}
	}
#endregion
}
