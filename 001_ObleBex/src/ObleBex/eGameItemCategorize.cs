namespace ObleBex
{
	public enum eGameItemCategorize
	{
		MERCENARY_COS,
		ONLY_ITEM,
	}
}
