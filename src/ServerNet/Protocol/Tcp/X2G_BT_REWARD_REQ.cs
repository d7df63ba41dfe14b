/*
 * Protobuf request sending a list of ushort drop codes.
 */
using ServerNet.Protocol;
using ProtoBuf;
using System.Collections.Generic;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 전투 - 보상 정보 요청
/// </summary>
#region X2G_BT_REWARD_REQ
	[ProtoContract]
	public struct X2G_BT_REWARD_REQ : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public List<ushort> dropcode;
		[ProtoMember(2)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			// Leaves an empty list, not null, when no codes have been added.
			if (this.dropcode == null)
				this.dropcode = new List<ushort>();

			this.check = 1;
		}
	}
#endregion
}
