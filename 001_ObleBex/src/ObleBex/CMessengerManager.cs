namespace ObleBex
{
	public class CMessengerManager
	{
	}
}
