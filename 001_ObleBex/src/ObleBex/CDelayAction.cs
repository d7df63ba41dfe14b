namespace ObleBex
{
	public class CDelayAction
	{
	}
}
