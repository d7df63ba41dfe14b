namespace ObleBex
{
	public enum MERCENARY_SLOT
	{
		SLOT1,
		SLOT2,
		SLOT3,
	}
}
