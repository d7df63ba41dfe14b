namespace ObleBex
{
	public class ControlTriggerData
	{
	}
}
