namespace ObleBex
{
	// Category of a sell request entry: items are 1 and soldier cards 2, as the multi-sale popup sends.
	public enum eGameItemCategorize
	{
		ONLY_ITEM = 1,
		MERCENARY_COS = 2,
	}
}
