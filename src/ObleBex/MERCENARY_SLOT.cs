namespace ObleBex
{
	/// <summary>
	/// Party slot numbers of the registered soldiers, as cRegistSoldier.GetData takes them.
	/// </summary>
	public enum MERCENARY_SLOT
	{
		SLOT1 = 1,
		SLOT2 = 2,
		SLOT3 = 3,
	}
}
