namespace ObleBex
{
	public class CMailData
	{
	}
}
