namespace ObleBex
{
	// Centre button states of the inventory that the soldier popups ask for (values of BUTTONSET).
	public enum InvenState
	{
		OFF = 0,
		HIDE = 4,
	}
}
