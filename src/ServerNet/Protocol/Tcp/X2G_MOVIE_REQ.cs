/*
 * Protobuf request with one state_ byte; Initialize sets check to 1.
 */
using ServerNet.Protocol;
using ProtoBuf;

namespace ServerNet.Protocol.Tcp
{
#region X2G_MOVIE_REQ
	[ProtoContract]
	public struct X2G_MOVIE_REQ : IProtocol
	{
		#region Field
		[ProtoMember(1)]
		public byte state_;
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
