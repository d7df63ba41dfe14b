namespace ObleBex
{
	public class CLayeredItem
	{
	}
}
