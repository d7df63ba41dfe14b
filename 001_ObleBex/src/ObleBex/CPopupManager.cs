namespace ObleBex
{
	public class CPopupManager
	{
	}
}
