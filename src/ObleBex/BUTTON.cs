namespace ObleBex
{
	/// <summary>
	/// Index of a centre button in CUI_Inven_Center's button arrays; SIZE is their length. TEAMBUFF
	/// has no entry in those arrays.
	/// </summary>
	public enum BUTTON
	{
		BUTTON_BREAKTHROUGH = 0,
		BUTTON_PROMOTE = 1,
		BUTTON_ENCHANT = 2,
		SIZE = 3,
		TEAMBUFF = 4,
	}
}
