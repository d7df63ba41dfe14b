namespace ObleBex
{
	public class CRequest
	{
	}
}
