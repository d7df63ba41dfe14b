namespace ObleBex
{
	public enum eBattleUiHide
	{
		END,
		SHOW,
		START,
	}
}
