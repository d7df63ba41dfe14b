namespace ObleBex
{
	public enum eItem_Grade_Type
	{
		Epic,
		Magic,
		Normal,
		Rare,
	}
}
