using ProtoBuf;
using System;

namespace ServerNet.Protocol.Tcp
{
	/// <summary>
	/// 카드 컬렉션: one collected card code and the highest level it reached.
	/// </summary>
	[ProtoContract]
	public struct _stCardCollection
	{
		[ProtoMember(1)]
		public UInt16 code_;
		[ProtoMember(2)]
		public Byte maxlevel_;
	}
}
