/*
 * Protobuf reply holding only the result of a recommender nickname check, plus the check byte that
 * Initialize sets to 1.
 */
using ServerNet.Protocol;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 추천인 확인
/// </summary>
#region X2G_CHECK_RECOMMENDER_NICK_ACK
	[ProtoContract]
	public struct X2G_CHECK_RECOMMENDER_NICK_ACK : IProtocol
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
