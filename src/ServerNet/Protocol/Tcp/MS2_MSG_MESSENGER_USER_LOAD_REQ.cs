/*
 * Protobuf request giving a server number and a nickname to look up.
 */
using System;
using ServerNet.Protocol;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 메신저 대상 캐릭터 검색
/// </summary>
#region MS2_MSG_MESSENGER_USER_LOAD_REQ
	[ProtoContract]
	public struct MS2_MSG_MESSENGER_USER_LOAD_REQ : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public int servernum;
		[ProtoMember(2)]
		public string nickname;
		[ProtoMember(3)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			// A null nickname becomes String.Empty, so the member is never null after Initialize;
			// a set nickname is kept.
			if (this.nickname == null)
				this.nickname = String.Empty;

			this.check = 1;
		}
	}
#endregion
}
