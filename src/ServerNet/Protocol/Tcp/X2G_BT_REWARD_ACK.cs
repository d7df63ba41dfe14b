/*
 * Protobuf battle reward reply with result, drop code, honor points, cash, game money and a list
 * of _stRewardTarget entries.
 */
using ServerNet.Protocol;
using ProtoBuf;
using System.Collections.Generic;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 전투 - 보상 정보 응답
/// </summary>
#region X2G_BT_REWARD_ACK
	[ProtoContract]
	public struct X2G_BT_REWARD_ACK : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public RESULT_T result;
		[ProtoMember(2)]
		public ushort dropcode;
		[ProtoMember(3)]
		public int honorpoint_;
		[ProtoMember(4)]
		public int cash_;
		[ProtoMember(5)]
		public int gamemoney_;
		[ProtoMember(6)]
		public List<_stRewardTarget> rewardtarget;
		[ProtoMember(7)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			// Only the list needs a default here; the numeric members of a new struct already
			// start at zero and are not touched.
			if (this.rewardtarget == null)
				this.rewardtarget = new List<_stRewardTarget>();

			this.check = 1;
		}
	}
#endregion
}
