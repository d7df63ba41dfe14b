namespace ObleBex
{
	/// <summary>
	/// Rank names, numbered as eMercenartRank.
	/// </summary>
	public enum eCharacterRank
	{
		RANK_NONE,
		RANK_NORMAL,
		RANK_RARE,
		RANK_HERO,
		RANK_LEGEND,
		RANK_MYTH,
		RANK_GOD,
	}
}
