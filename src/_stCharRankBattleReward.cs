using ProtoBuf;

/// <summary>
/// 랭크전 보상: one pending reward. Callers only count the entries.
/// </summary>
[ProtoContract]
public struct _stCharRankBattleReward
{
}
