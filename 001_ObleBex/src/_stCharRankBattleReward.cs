public struct _stCharRankBattleReward
{
}
