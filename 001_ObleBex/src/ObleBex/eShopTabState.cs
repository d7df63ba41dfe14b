namespace ObleBex
{
	public enum eShopTabState
	{
		CASHCHARGE,
		ETC,
		GOLD,
		MERCENARY_EQUIPMENT,
		NONE,
		TICKET,
	}
}
