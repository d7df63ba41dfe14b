/*
 * Protobuf sweep reply with a result, a _stSweepDungeonResult list and a sweep count.
 */
using ServerNet.Protocol;
using ProtoBuf;
using System.Collections.Generic;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 강제 진입 보상테이블 설정하기 응답
/// </summary>
#region X2G_BT_SWEEP_ACK
	[ProtoContract]
	public struct X2G_BT_SWEEP_ACK : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public RESULT_T result;
		[ProtoMember(2)]
		public List<_stSweepDungeonResult> lstResult;
		/// <summary>
		/// The count is a byte, so it holds 0 to 255.
		/// </summary>
		[ProtoMember(3)]
		public byte sweepcount;
		[ProtoMember(4)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			// A null list becomes an empty one; an existing list is kept.
			if (this.lstResult == null)
				this.lstResult = new List<_stSweepDungeonResult>();

			this.check = 1;
		}
	}
#endregion
}
