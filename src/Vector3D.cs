using ProtoBuf;
using System;

/// <summary>
/// A position or direction as the server sends it.
/// </summary>
[ProtoContract]
public struct Vector3D
{
	[ProtoMember(1)]
	public Single x_;
	[ProtoMember(2)]
	public Single y_;
	[ProtoMember(3)]
	public Single z_;
}
