namespace ObleBex
{
	public class CPopupData
	{
	}
}
