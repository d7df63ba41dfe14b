namespace ObleBex
{
	public class FucUpdateEvent
	{
	}
}
