/*
 * Protobuf reply mapping uint zone codes to byte values.
 */
using ServerNet.Protocol;
using ProtoBuf;
using System.Collections.Generic;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 진행한 스테이지의 존 내용을 불러옴
/// </summary>
#region X2G_IT_LOADMYZONELIST_ACK
	[ProtoContract]
	public struct X2G_IT_LOADMYZONELIST_ACK : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public Dictionary<uint, byte> zonecodelist;
		[ProtoMember(2)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			// Creates an empty dictionary when null; keys are unique, so each zone code appears at
			// most once.
			if (this.zonecodelist == null)
				this.zonecodelist = new Dictionary<uint, byte>();

			this.check = 1;
		}
	}
#endregion
}
