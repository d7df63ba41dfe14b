namespace ObleBex
{
	public class CRequestTimer
	{
	}
}
