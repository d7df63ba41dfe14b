/*
 * Protobuf message pairing a RESULT_T with a list of _stFriendInfo records; the ProtoMember
 * numbers fix each member's wire tag.
 */
using ServerNet.Protocol;
using ProtoBuf;
using System.Collections.Generic;

namespace ServerNet.Protocol.Tcp
{
#region MS2_FR_FRIEND_LOAD_ACK
	[ProtoContract]
	public struct MS2_FR_FRIEND_LOAD_ACK : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public RESULT_T result_;
		[ProtoMember(2)]
		public List<_stFriendInfo> frienddata_;
		[ProtoMember(3)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			// Keeps an existing list and replaces only a null one, so callers can add entries
			// without a null check.
			if (this.frienddata_ == null)
				this.frienddata_ = new List<_stFriendInfo>();

			this.check = 1;
		}
	}
#endregion
}
