namespace ObleBex
{
	public class CItemPopupData
	{
	}
}
