namespace ObleBex
{
	public class CReconnectManager
	{
	}
}
