namespace ObleBex
{
	public class CNGUI_LED_Win
	{
	}
}
