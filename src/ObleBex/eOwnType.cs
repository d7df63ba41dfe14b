namespace ObleBex
{
	// Type of the sale popups: 0 soldiers, 1 items.
	public enum eOwnType
	{
		SOLDIER = 0,
		ITEM_PACKET = 1,
	}
}
