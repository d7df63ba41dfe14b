using ProtoBuf;
using System;

/// <summary>
/// 랭크전 복수 대상: a player who beat this one.
/// </summary>
[ProtoContract]
public struct _stCharRankBattleRevenge
{
	[ProtoMember(1)]
	public Int64 revengepk_;
	[ProtoMember(2)]
	public String revengecharnick_;
	[ProtoMember(3)]
	public Byte revengecharlevel_;
	[ProtoMember(4)]
	public Int32 revengecharrank_;
}
