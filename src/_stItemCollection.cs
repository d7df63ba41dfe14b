using ProtoBuf;
using System;

/// <summary>
/// 아이템 컬렉션: one collected item code.
/// </summary>
[ProtoContract]
public struct _stItemCollection
{
	[ProtoMember(1)]
	public UInt16 code;
}
