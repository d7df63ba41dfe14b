namespace ObleBex
{
	/// <summary>
	/// Rank battle values of CClearItemData.MemClearType: the OK button (back to the rank window)
	/// and the re-challenge button of the result window.
	/// </summary>
	public enum eClearType
	{
		RankBattle_Soldier = 30,
		RankBattle_ReChallenge = 31,
	}
}
