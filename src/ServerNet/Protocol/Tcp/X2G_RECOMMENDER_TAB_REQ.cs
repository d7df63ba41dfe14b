/*
 * Protobuf request whose only member is the check byte set by Initialize.
 */
using ServerNet.Protocol;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 추천인 탭 요청
/// </summary>
#region X2G_RECOMMENDER_TAB_REQ
	[ProtoContract]
	public struct X2G_RECOMMENDER_TAB_REQ : IProtocol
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
