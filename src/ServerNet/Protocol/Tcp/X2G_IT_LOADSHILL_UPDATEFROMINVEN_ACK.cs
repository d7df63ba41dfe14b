/*
 * Protobuf reply with a result and a shillInven list of _stMercenaryData.
 */
using ServerNet.Protocol;
using ProtoBuf;
using System.Collections.Generic;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 인벤 변경에 따른 슬롯 재할당
/// </summary>
#region X2G_IT_LOADSHILL_UPDATEFROMINVEN_ACK
	[ProtoContract]
	public struct X2G_IT_LOADSHILL_UPDATEFROMINVEN_ACK : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public RESULT_T result;
		[ProtoMember(2)]
		public List<_stMercenaryData> shillInven;
		[ProtoMember(3)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			// Only a null list is replaced, so entries already added are kept.
			if (this.shillInven == null)
				this.shillInven = new List<_stMercenaryData>();

			this.check = 1;
		}
	}
#endregion
}
