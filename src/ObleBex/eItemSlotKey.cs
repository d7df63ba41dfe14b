namespace ObleBex
{
	// Option slot codes as the option popup prints them.
	public enum eItemSlotKey
	{
		SLOT_NONE = 0,
		SLOT_STR,
		SLOT_CON,
		SLOT_INT,
		SLOT_HP,
		SLOT_MP,
		SLOT_ST,
		SLOT_ATK,
		SLOT_DEF,
	}
}
