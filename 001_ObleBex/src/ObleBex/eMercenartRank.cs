namespace ObleBex
{
	public enum eMercenartRank
	{
		NONE,
		ONE,
		SIX,
	}
}
