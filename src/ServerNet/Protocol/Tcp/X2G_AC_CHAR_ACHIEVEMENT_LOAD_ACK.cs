/*
 * Protobuf reply holding the loaded _stAchievement list.
 */
using ServerNet.Protocol;
using ProtoBuf;
using System.Collections.Generic;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 업적 정보 로딩 응답
/// </summary>
#region X2G_AC_CHAR_ACHIEVEMENT_LOAD_ACK
	[ProtoContract]
	public struct X2G_AC_CHAR_ACHIEVEMENT_LOAD_ACK : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public List<_stAchievement> vecAchievement;
		[ProtoMember(2)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			// This is a struct, so Initialize must run on the instance that is sent; calling it on
			// a copy leaves the list null and check at 0.
			if (this.vecAchievement == null)
				this.vecAchievement = new List<_stAchievement>();

			this.check = 1;
		}
	}
#endregion
}
