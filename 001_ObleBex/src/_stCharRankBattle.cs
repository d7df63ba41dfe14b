public struct _stCharRankBattle
{
}
