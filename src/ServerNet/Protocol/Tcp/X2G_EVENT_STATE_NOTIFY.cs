/*
 * Protobuf notice listing eEVENT_TYPE values; Initialize sets only check and does not create the
 * list, so readers must allow for a null EventType.
 */
using ServerNet.Protocol;
using ProtoBuf;
using System.Collections.Generic;

namespace ServerNet.Protocol.Tcp
{
#region X2G_EVENT_STATE_NOTIFY
	[ProtoContract]
	public struct X2G_EVENT_STATE_NOTIFY : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public List<eEVENT_TYPE> EventType;
		[ProtoMember(2)]
		public byte check;
		#endregion //Field

		public void Initialize()
		{
			this.check = 1;
		}
	}
#endregion
}
