namespace ObleBex
{
	public class StartPoint
	{
	}
}
