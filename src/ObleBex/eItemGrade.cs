namespace ObleBex
{
	// Values of COwnItem.MemGrade.
	public enum eItemGrade
	{
		NORMAL = 0,
		MAGIC = 1,
		RARE = 2,
		LEGEND = 3,
	}
}
