namespace ObleBex
{
	public enum eItemGrade
	{
		LEGEND,
		MAGIC,
		NORMAL,
		RARE,
	}
}
