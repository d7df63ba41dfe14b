/*
 * Protobuf notice listing _stLevelupObjectNtf entries, an element type other than the one in
 * X2G_CH_LEVEL_UP_ACK.
 */
using ServerNet.Protocol;
using ProtoBuf;
using System.Collections.Generic;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 시야내 유저들에게 캐릭터 레벨 업 알려줌
/// </summary>
#region X2G_CH_LEVEL_UP_NTF
	[ProtoContract]
	public struct X2G_CH_LEVEL_UP_NTF : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public List<_stLevelupObjectNtf> levelupobject;
		[ProtoMember(2)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			// Null becomes an empty list so senders can add entries directly.
			if (this.levelupobject == null)
				this.levelupobject = new List<_stLevelupObjectNtf>();

			this.check = 1;
		}
	}
#endregion
}
