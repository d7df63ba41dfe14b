namespace ObleBex
{
	public class CNpcSignManager
	{
	}
}
