/*
 * Protobuf reply with a result and _stRecommenderInfo entries for the recommender tab.
 */
using ServerNet.Protocol;
using ProtoBuf;
using System.Collections.Generic;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 추천인 탭 응답
/// </summary>
#region X2G_RECOMMENDER_TAB_ACK
	[ProtoContract]
	public struct X2G_RECOMMENDER_TAB_ACK : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public RESULT_T result;
		[ProtoMember(2)]
		public List<_stRecommenderInfo> info;
		[ProtoMember(3)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			// A null list becomes empty; an existing one is kept.
			if (this.info == null)
				this.info = new List<_stRecommenderInfo>();

			this.check = 1;
		}
	}
#endregion
}
