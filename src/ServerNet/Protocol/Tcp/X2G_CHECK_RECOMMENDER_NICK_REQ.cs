/*
 * Protobuf request sending a recommender nickname for checking.
 */
using System;
using ServerNet.Protocol;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 추천인 확인
/// </summary>
#region X2G_CHECK_RECOMMENDER_NICK_REQ
	[ProtoContract]
	public struct X2G_CHECK_RECOMMENDER_NICK_REQ : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public string recommendernick;
		[ProtoMember(2)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			// A null nickname becomes String.Empty, so the member is never null after Initialize.
			if (this.recommendernick == null)
				this.recommendernick = String.Empty;

			this.check = 1;
		}
	}
#endregion
}
