using ProtoBuf;
using System;

/// <summary>
/// 캐릭터 랭크전 정보: the player's score and win and loss counts, current streaks included.
/// </summary>
[ProtoContract]
public struct _stCharRankBattle
{
	[ProtoMember(1)]
	public Int32 score_;
	[ProtoMember(2)]
	public Int32 wincount_;
	[ProtoMember(3)]
	public Int32 losecount_;
	[ProtoMember(4)]
	public Int32 winningcount_;   // 연승
	[ProtoMember(5)]
	public Int32 loseingcount_;   // 연패
}
