/*
 * Protobuf reply with a list of _stLevelupObject entries for a character level up.
 */
using ServerNet.Protocol;
using ProtoBuf;
using System.Collections.Generic;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 캐릭터 레벨 업 응답
/// </summary>
#region X2G_CH_LEVEL_UP_ACK
	[ProtoContract]
	public struct X2G_CH_LEVEL_UP_ACK : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public List<_stLevelupObject> levelupobject;
		[ProtoMember(2)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			// A null list becomes empty; an existing one is kept with its entries.
			if (this.levelupobject == null)
				this.levelupobject = new List<_stLevelupObject>();

			this.check = 1;
		}
	}
#endregion
}
