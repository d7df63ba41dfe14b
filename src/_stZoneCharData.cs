using System.Collections.Generic;
using ProtoBuf;
using System;

/// <summary>
/// Another player in the zone, as world enter and enter-object notices send it.
/// </summary>
[ProtoContract]
public struct _stZoneCharData
{
	[ProtoMember(1)]
	public UInt32 charpk;
	[ProtoMember(2)]
	public String nickname_;
	[ProtoMember(3)]
	public UInt32 titlecode;
	[ProtoMember(4)]
	public UInt16 charcode_;
	[ProtoMember(5)]
	public Byte action_;
	[ProtoMember(6)]
	public Byte level_;
	[ProtoMember(7)]
	List<_stObjectItemData> equipitemdata;
	/// <summary>
	/// Never null: an empty list when the message carried no equipment.
	/// </summary>
	public List<_stObjectItemData> equipitemdata_
	{
		set { equipitemdata = value; }
		get { if (equipitemdata == null) { equipitemdata = new List<_stObjectItemData>(); } return equipitemdata; }
	}
	[ProtoMember(8)]
	public Vector3D currentpos_;
	[ProtoMember(9)]
	public Vector3D forward_;
}
