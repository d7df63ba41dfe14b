/*
 * One character's record as the character list sends it, with wire field numbers fixed by the
 * ProtoMember tags; CServerCharacter.ToData fills it from the server's character and leaves
 * paymoney_, paycash_, norival_, luckygachatime, totalacccash and totalusecash at 0.
 */
using ProtoBuf;
using System;

/// <summary>
/// 캐릭터 정보: one of the account's characters, as the character list sends it.
/// </summary>
[ProtoContract]
public struct _stCharData
{
	[ProtoMember(1)]
	public UInt32 charpk;
	[ProtoMember(2)]
	public Byte slot_;
	[ProtoMember(3)]
	public String nickname_;
	[ProtoMember(4)]
	public UInt16 charcode_;
	[ProtoMember(5)]
	public Byte level_;
	[ProtoMember(6)]
	public Int32 exp_;
	[ProtoMember(7)]
	public Byte norival_;
	[ProtoMember(8)]
	public Byte inventory_;
	[ProtoMember(9)]
	public Byte cardinventory_;
	[ProtoMember(10)]
	public Byte action_;
	[ProtoMember(11)]
	public Vector3D currentpos_;
	[ProtoMember(12)]
	public Byte tutorial_;
	[ProtoMember(13)]
	public Byte movie_;
	[ProtoMember(14)]
	public Byte review;
	[ProtoMember(15)]
	public UInt32 titlecode;
	[ProtoMember(16)]
	public Int32 freemoney_;    // 무료 골드
	[ProtoMember(17)]
	public Int32 paymoney_;     // 유료 골드
	[ProtoMember(18)]
	public Int32 freecash_;
	[ProtoMember(19)]
	public Int32 paycash_;
	[ProtoMember(20)]
	public Int32 honorpoint;
	[ProtoMember(21)]
	public UInt16 satiation;
	/// <summary>
	/// ToData stamps this with DateTime.Now.Ticks when it builds the record, as it does
	/// battlepowerupdatetime.
	/// </summary>
	[ProtoMember(22)]
	public Int64 satiationupdatetime;
	[ProtoMember(23)]
	public UInt16 battlepower;
	[ProtoMember(24)]
	public Int64 battlepowerupdatetime;
	[ProtoMember(25)]
	public Int64 luckygachatime;
	[ProtoMember(26)]
	public Byte npcmerrentcheck;
	[ProtoMember(27)]
	public Byte randbufftype;
	[ProtoMember(28)]
	public Byte randbufftype2;
	[ProtoMember(29)]
	public UInt16 bestfloor_;
	[ProtoMember(30)]
	public Int32 aliveminute;   // 접속 시간(분)
	[ProtoMember(31)]
	public UInt32 titlehonor;
	[ProtoMember(32)]
	public Int32 totalacccash;
	[ProtoMember(33)]
	public Int32 totalusecash;
}
