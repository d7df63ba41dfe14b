/*
 * Protobuf reply with a result and a vecuserlist of _stInDugeonRequireItem entries.
 */
using ServerNet.Protocol;
using ProtoBuf;
using System.Collections.Generic;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 게이트웨이 무한던전 던젼 생성 응답
/// </summary>
#region X2G_WD_INFINITY_CREATEDUNGEON_ACK
	[ProtoContract]
	public struct X2G_WD_INFINITY_CREATEDUNGEON_ACK : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public RESULT_T result;
		[ProtoMember(2)]
		public List<_stInDugeonRequireItem> vecuserlist;
		[ProtoMember(3)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			// Only a null list is replaced, so entries already added are kept and the member is
			// non-null afterwards.
			if (this.vecuserlist == null)
				this.vecuserlist = new List<_stInDugeonRequireItem>();

			this.check = 1;
		}
	}
#endregion
}
