/*
 * Protobuf notice listing uint values in leaveobject.
 */
using ServerNet.Protocol;
using ProtoBuf;
using System.Collections.Generic;

namespace ServerNet.Protocol.Tcp
{
/// <summary>
/// 존에서 객체가 사라짐
/// </summary>
#region X2G_WD_LEAVE_OBJECT_NTF
	[ProtoContract]
	public struct X2G_WD_LEAVE_OBJECT_NTF : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public List<uint> leaveobject;
		[ProtoMember(2)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			// A null list becomes empty, so a notice with no entries still carries a usable list.
			if (this.leaveobject == null)
				this.leaveobject = new List<uint>();

			this.check = 1;
		}
	}
#endregion
}
