/*
 * Protobuf reply with _stCharData entries, a long crrntwldtime and a uint shopevent.
 */
using ServerNet.Protocol;
using ProtoBuf;
using System.Collections.Generic;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 캐릭터 선택 화면 캐릭터 정보 로딩 응답
/// </summary>
#region X2G_CH_LOAD_CHAR_ACK
	[ProtoContract]
	public struct X2G_CH_LOAD_CHAR_ACK : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public List<_stCharData> chardata;
		[ProtoMember(2)]
		public long crrntwldtime;
		[ProtoMember(3)]
		public uint shopevent;
		[ProtoMember(4)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			// Only the list needs a default; the long and uint members start at zero in a new
			// struct.
			if (this.chardata == null)
				this.chardata = new List<_stCharData>();

			this.check = 1;
		}
	}
#endregion
}
