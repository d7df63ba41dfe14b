/*
 * Protobuf character creation request with market and platform bytes, a _stCreateCharInfo list and
 * a recommender nickname.
 */
using System;
using ServerNet.Protocol;
using ProtoBuf;
using System.Collections.Generic;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 캐릭터 생성 요청
/// </summary>
#region X2G_CH_CREATE_CHAR_REQ
	[ProtoContract]
	public struct X2G_CH_CREATE_CHAR_REQ : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public byte market;
		[ProtoMember(2)]
		public byte platform;
		[ProtoMember(3)]
		public List<_stCreateCharInfo> charinfo;
		[ProtoMember(4)]
		public string recommendernick;
		[ProtoMember(5)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			// The list and the string are defaulted separately, each only when null, so neither is
			// null after Initialize.
			if (this.charinfo == null)
				this.charinfo = new List<_stCreateCharInfo>();

			if (this.recommendernick == null)
				this.recommendernick = String.Empty;

			this.check = 1;
		}
	}
#endregion
}
