namespace ObleBex
{
	public class CUI_HelpPopupWin
	{
	}
}
