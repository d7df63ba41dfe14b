/*
 * Protobuf quest reward reply with result, quest code, character key, reward items and reward
 * cards held as _stMercenaryData.
 */
using ServerNet.Protocol;
using ProtoBuf;
using System.Collections.Generic;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 퀘스트 보상 응답
/// </summary>
#region X2G_QT_CHAR_QUEST_REWARD_ACK
	[ProtoContract]
	public struct X2G_QT_CHAR_QUEST_REWARD_ACK : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public RESULT_T result;
		[ProtoMember(2)]
		public ushort questcode;
		[ProtoMember(3)]
		public uint charPk;
		[ProtoMember(4)]
		public List<_stQuestRewardItem> rewarditem;
		[ProtoMember(5)]
		public List<_stMercenaryData> rewardcard;
		[ProtoMember(6)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			// Both lists are made non-null independently; a list that already exists is kept with
			// its entries.
			if (this.rewarditem == null)
				this.rewarditem = new List<_stQuestRewardItem>();

			if (this.rewardcard == null)
				this.rewardcard = new List<_stMercenaryData>();

			this.check = 1;
		}
	}
#endregion
}
