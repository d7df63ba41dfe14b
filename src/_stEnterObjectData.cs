using ProtoBuf;
using System;

/// <summary>
/// 월드 입장 정보: the zone and place where one of the player's characters enters the world.
/// </summary>
[ProtoContract]
public struct _stEnterObjectData
{
	[ProtoMember(1)]
	public UInt32 id_;
	[ProtoMember(2)]
	public Vector3D currentpos_;
	[ProtoMember(3)]
	public Vector3D forward_;
	[ProtoMember(4)]
	public UInt32 zonecode_;
}
