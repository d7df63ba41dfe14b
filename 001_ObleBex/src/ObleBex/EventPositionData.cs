namespace ObleBex
{
	public class EventPositionData
	{
	}
}
