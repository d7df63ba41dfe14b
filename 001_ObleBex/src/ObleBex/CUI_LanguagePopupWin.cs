namespace ObleBex
{
	public class CUI_LanguagePopupWin
	{
	}
}
