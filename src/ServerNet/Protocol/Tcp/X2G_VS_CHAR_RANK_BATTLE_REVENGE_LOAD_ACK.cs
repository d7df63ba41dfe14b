/*
 * Protobuf reply with a result and _stCharRankBattleRevenge entries.
 */
using ServerNet.Protocol;
using ProtoBuf;
using System.Collections.Generic;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 캐릭터 랭크전 복수 기록 정보 로딩 응답 정보
/// </summary>
#region X2G_VS_CHAR_RANK_BATTLE_REVENGE_LOAD_ACK
	[ProtoContract]
	public struct X2G_VS_CHAR_RANK_BATTLE_REVENGE_LOAD_ACK : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public RESULT_T result;
		[ProtoMember(2)]
		public List<_stCharRankBattleRevenge> vecCharRankBattleRevenge;
		[ProtoMember(3)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			// Only a null list is replaced with an empty one, so entries added before Initialize
			// are kept and readers never see null.
			if (this.vecCharRankBattleRevenge == null)
				this.vecCharRankBattleRevenge = new List<_stCharRankBattleRevenge>();

			this.check = 1;
		}
	}
#endregion
}
