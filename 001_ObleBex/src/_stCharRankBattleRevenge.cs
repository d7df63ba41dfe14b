public struct _stCharRankBattleRevenge
{
}
