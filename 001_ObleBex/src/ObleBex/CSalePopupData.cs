namespace ObleBex
{
	public class CSalePopupData
	{
	}
}
