namespace ObleBex
{
	public class CUI_ItemSmelt
	{
	}
}
