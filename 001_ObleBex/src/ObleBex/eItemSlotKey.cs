namespace ObleBex
{
	public enum eItemSlotKey
	{
		SLOT_ATK,
		SLOT_CON,
		SLOT_DEF,
		SLOT_HP,
		SLOT_INT,
		SLOT_MP,
		SLOT_NONE,
		SLOT_ST,
		SLOT_STR,
	}
}
