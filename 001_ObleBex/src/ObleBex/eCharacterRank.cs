namespace ObleBex
{
	public enum eCharacterRank
	{
		RANK_MYTH,
	}
}
