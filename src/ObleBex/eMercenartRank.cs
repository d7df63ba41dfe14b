namespace ObleBex
{
	/// <summary>
	/// Mercenary rank, one to six stars. The value minus 1 indexes the rank exp table.
	/// </summary>
	public enum eMercenartRank
	{
		NONE,
		ONE,
		SIX = 6,
	}
}
