namespace ObleBex
{
	public class CUI_ItemPopup
	{
	}
}
