namespace ObleBex
{
	/// <summary>
	/// Rank names, numbered as eMercenartRank.
	/// </summary>
	public enum eCharacterRank
	{
		RANK_MYTH = 5,
	}
}
