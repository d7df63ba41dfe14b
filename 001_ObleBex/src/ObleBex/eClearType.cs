namespace ObleBex
{
	public enum eClearType
	{
		RankBattle_ReChallenge,
		RankBattle_Soldier,
	}
}
