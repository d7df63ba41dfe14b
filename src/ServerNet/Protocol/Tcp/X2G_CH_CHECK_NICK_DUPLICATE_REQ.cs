/*
 * Protobuf request sending a nickname to test for duplicates.
 */
using System;
using ServerNet.Protocol;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 닉네임 중복확인 요청
/// </summary>
#region X2G_CH_CHECK_NICK_DUPLICATE_REQ
	[ProtoContract]
	public struct X2G_CH_CHECK_NICK_DUPLICATE_REQ : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public string nickname;
		[ProtoMember(2)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			// A null nickname becomes String.Empty; a nickname that is already set is kept.
			if (this.nickname == null)
				this.nickname = String.Empty;

			this.check = 1;
		}
	}
#endregion
}
