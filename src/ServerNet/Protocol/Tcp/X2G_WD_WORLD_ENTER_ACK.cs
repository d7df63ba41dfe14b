/*
 * Protobuf reply with a result, _stEnterObjectData entries and a long remaintimeplug.
 */
using ServerNet.Protocol;
using ProtoBuf;
using System.Collections.Generic;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 월드 입장 응답
/// </summary>
#region X2G_WD_WORLD_ENTER_ACK
	[ProtoContract]
	public struct X2G_WD_WORLD_ENTER_ACK : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public RESULT_T result;
		[ProtoMember(2)]
		public List<_stEnterObjectData> enterdata;
		[ProtoMember(3)]
		public long remaintimeplug;
		[ProtoMember(4)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			// Only the list needs a default; the long starts at zero in a new struct, and an
			// existing list is kept.
			if (this.enterdata == null)
				this.enterdata = new List<_stEnterObjectData>();

			this.check = 1;
		}
	}
#endregion
}
