namespace ObleBex
{
	// Values of COwnItem.MemGrade.
	public enum eItem_Grade_Type
	{
		Normal = 0,
		Magic = 1,
		Rare = 2,
		Epic = 3,
	}
}
