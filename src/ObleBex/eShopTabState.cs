namespace ObleBex
{
	// A tab of the shop; the number is the MemShopTab of the items listed on it.
	public enum eShopTabState
	{
		NONE = 0,
		MERCENARY_EQUIPMENT = 1,
		ETC = 2,
		TICKET = 3,
		GOLD = 4,
		CASHCHARGE = 5,
	}
}
