namespace ObleBex
{
	public class ActionTriggerData
	{
	}
}
