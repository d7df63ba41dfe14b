namespace ObleBex
{
	/// <summary>
	/// Effect of the inventory's centre button (CGUIInventoryMngr.CenterBtnEffect).
	/// </summary>
	public enum CenterWin_Effect
	{
		PLUS = 1,
	}
}
