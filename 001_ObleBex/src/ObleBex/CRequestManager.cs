namespace ObleBex
{
	public class CRequestManager
	{
	}
}
