namespace ObleBex
{
	public class BoxTriggerData
	{
	}
}
