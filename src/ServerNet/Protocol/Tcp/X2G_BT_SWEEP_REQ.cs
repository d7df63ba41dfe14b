/*
 * Protobuf sweep request with sweep count, zone code and success ratio; no member is a reference
 * type, so Initialize sets only check.
 */
using ServerNet.Protocol;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 강제 진입 보상테이블 설정하기
/// </summary>
#region X2G_BT_SWEEP_REQ
	[ProtoContract]
	public struct X2G_BT_SWEEP_REQ : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public byte sweepCount;
		[ProtoMember(2)]
		public uint zonecode;
		[ProtoMember(3)]
		public int successRatio;
		[ProtoMember(4)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			this.check = 1;
		}
	}
#endregion
}
