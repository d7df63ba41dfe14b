namespace ObleBex
{
	public class LED_Mngr
	{
	}
}
