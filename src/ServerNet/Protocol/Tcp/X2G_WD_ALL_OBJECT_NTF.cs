/*
 * Protobuf notice with _stZoneCharData entries, with the same members and tags as
 * X2G_WD_ENTER_OBJECT_NTF.
 */
using ServerNet.Protocol;
using ProtoBuf;
using System.Collections.Generic;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 다른 캐릭터 데이타 전체
/// </summary>
#region X2G_WD_ALL_OBJECT_NTF
	[ProtoContract]
	public struct X2G_WD_ALL_OBJECT_NTF : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public List<_stZoneCharData> zonechardata;
		[ProtoMember(2)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			// A null list becomes empty; an existing one is kept.
			if (this.zonechardata == null)
				this.zonechardata = new List<_stZoneCharData>();

			this.check = 1;
		}
	}
#endregion
}
