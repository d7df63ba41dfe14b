/*
 * Protobuf reply with zone drop data, zone reward targets, zone experience and zone money.
 */
using ServerNet.Protocol;
using ProtoBuf;
using System.Collections.Generic;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 던전에 들어간 시점에서 보상표대로 진행
/// </summary>
#region X2G_BT_ZONEREWARD_ACK
	[ProtoContract]
	public struct X2G_BT_ZONEREWARD_ACK : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public List<_successZoneDrop> data;
		[ProtoMember(2)]
		public List<_stRewardTarget> zonereward;
		[ProtoMember(3)]
		public int zoneexp;
		[ProtoMember(4)]
		public int zonemoney;
		[ProtoMember(5)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			// Each list is defaulted on its own and only when null, so a list filled before
			// Initialize keeps its entries.
			if (this.data == null)
				this.data = new List<_successZoneDrop>();

			if (this.zonereward == null)
				this.zonereward = new List<_stRewardTarget>();

			this.check = 1;
		}
	}
#endregion
}
